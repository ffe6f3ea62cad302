// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Directional microphone setting of the hearing instruments.
    /// </summary>
    public interface IIntelliZoomExtension : IWritableExtension<IntelliZoom>
    {
        /// <summary>
        /// Raised when a side's setting changes.
        /// </summary>
        event EventHandler<IntelliZoomChangedArgs> Changed;
    }
}
