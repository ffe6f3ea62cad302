/*
 * ICE candidate gathering policy choices, numbered from 1 rather than 0.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum IceGatheringPolicy
    {
        All = 1,
        NoHost,
        Relay
    }
}
