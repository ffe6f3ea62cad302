/*
 * Connection state values, with Unknown alongside Connected and Disconnected.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum ConnectionStateValue
    {
        Connected,
        Disconnected,
        Unknown
    }
}
