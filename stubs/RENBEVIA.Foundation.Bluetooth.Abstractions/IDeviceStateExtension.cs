// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Connection state of the hearing instruments.
    /// </summary>
    public interface IDeviceStateExtension : IExtension
    {
        /// <summary>
        /// Bond state of one side.
        /// </summary>
        BondState GetBondState(Side side);

        /// <summary>
        /// Connection details of one side.
        /// </summary>
        ConnectionDetails GetConnectionDetails(Side side);

        /// <summary>
        /// Connection status of one side.
        /// </summary>
        ConnectionStatus GetConnectionStatus(Side side);

        /// <summary>
        /// Whether one side is selected.
        /// </summary>
        bool IsSelected(Side side);

        /// <summary>
        /// Raised when a side's connection details change.
        /// </summary>
        event EventHandler<ConnectionDetailsChangedArgs> ConnectionDetailsChanged;

        /// <summary>
        /// Raised when a side's connection status changes.
        /// </summary>
        event EventHandler<ConnectionStatusChangedArgs> ConnectionStatusChanged;
    }
}
