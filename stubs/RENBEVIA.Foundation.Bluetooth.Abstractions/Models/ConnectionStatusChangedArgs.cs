// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a connection status change on one side.
    /// </summary>
    public class ConnectionStatusChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public ConnectionStatusChangedArgs(Side side, ConnectionStatus connectionStatus)
        {
            Side = side;
            ConnectionStatus = connectionStatus;
        }

        /// <summary>
        /// Side that changed.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public ConnectionStatus ConnectionStatus { get; }
    }
}
