/*
 * Kind of call; None, the zero value, is the default.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum CallType
    {
        None,
        Video,
        Audio
    }
}
