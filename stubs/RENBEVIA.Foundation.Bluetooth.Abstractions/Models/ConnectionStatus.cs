// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Bluetooth connection state of one hearing instrument.
    /// </summary>
    public enum ConnectionStatus
    {
        Disconnected,
        Started,
        Connected,
        Stopping,
        No = Disconnected
    }
}
