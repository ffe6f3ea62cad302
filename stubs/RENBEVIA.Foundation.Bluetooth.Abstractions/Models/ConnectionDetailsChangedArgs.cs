// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a connection details change on one side.
    /// </summary>
    public class ConnectionDetailsChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public ConnectionDetailsChangedArgs(Side side, ConnectionDetails connectionDetails)
        {
            Side = side;
            ConnectionDetails = connectionDetails;
        }

        /// <summary>
        /// Side that changed.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public ConnectionDetails ConnectionDetails { get; }
    }
}
