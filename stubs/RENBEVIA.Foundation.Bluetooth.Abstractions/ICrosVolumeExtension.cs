// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// CROS volume of the hearing instruments.
    /// </summary>
    public interface ICrosVolumeExtension : ISliderExtension<ICrosVolume>
    {
        /// <summary>
        /// Whether the side is a BiCROS instrument.
        /// </summary>
        ValueTask<bool> IsBiCrosAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the side is a CROS instrument.
        /// </summary>
        ValueTask<bool> IsCrosAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Raised when a side's CROS volume changes.
        /// </summary>
        event EventHandler<CrosVolumeChangedArgs> Changed;
    }
}
