/*
 * Where a call came from; Unknown is the zero default.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum CallOrigin
    {
        Unknown,
        Connexx,
        Portal
    }
}
