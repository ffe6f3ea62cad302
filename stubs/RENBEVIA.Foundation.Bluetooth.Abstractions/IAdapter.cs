// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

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

        /// <summary>
        /// Raised when Bluetooth is turned on or off; an adapter that cannot tell never raises it.
        /// </summary>
        event EventHandler<AdapterState> AdapterStateChanged { add { } remove { } }
    }
}
