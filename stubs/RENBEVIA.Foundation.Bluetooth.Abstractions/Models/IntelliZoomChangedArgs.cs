// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a directional microphone change on one side.
    /// </summary>
    public class IntelliZoomChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public IntelliZoomChangedArgs(Side side, IntelliZoom intelliZoom)
        {
            Side = side;
            IntelliZoom = intelliZoom;
        }

        /// <summary>
        /// Side that changed.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public IntelliZoom IntelliZoom { get; }
    }
}
