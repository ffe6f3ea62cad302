/*
 * Which side ended a call, Hcp or Patient; Unknown is the default.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum EndCallOrigin
    {
        Unknown,
        Hcp,
        Patient
    }
}
