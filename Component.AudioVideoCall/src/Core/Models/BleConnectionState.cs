/*
 * Bluetooth LE link states that VideoCallBleService reports for each hearing instrument side.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum BleConnectionState
    {
        Connected,
        Connecting,
        Disconnected,
        Unknown
    }
}
