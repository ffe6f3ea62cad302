// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// The side whose streaming state changed.
    /// </summary>
    public class StreamingChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for the side.
        /// </summary>
        public StreamingChangedArgs(Side side)
        {
            Side = side;
        }

        /// <summary>
        /// The side that changed.
        /// </summary>
        public Side Side { get; }
    }
}
