// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// The phone's Bluetooth adapter.
    /// </summary>
    public interface IAdapter
    {
        /// <summary>
        /// Whether the phone has Bluetooth.
        /// </summary>
        bool BluetoothAvailable { get; }

        /// <summary>
        /// Whether Bluetooth is turned on.
        /// </summary>
        Task<bool> IsBluetoothTurnedOnAsync(CancellationToken cancellationToken = default);
    }
}
