/*
 * Call connection lifecycle states; numbering starts at 1, so 0 names no member.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum CallConnectionState
    {
        New = 1,
        Initializing,
        Connecting,
        Connected,
        Failed,
        Closing,
        Closed,
        Reconnecting,
        Reconnected
    }
}
