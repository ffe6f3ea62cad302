// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Volume of the hearing instruments.
    /// </summary>
    public interface IVolumeExtension : ISliderExtension<IVolume>
    {
        /// <summary>
        /// Whether the side's volume can be set apart from the other side.
        /// </summary>
        ValueTask<bool> CanAdjustIndependentlyAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the side's volume is decoupled.
        /// </summary>
        ValueTask<bool> IsDecoupledAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Raised when a side's volume changes.
        /// </summary>
        event EventHandler<VolumeChangedArgs> Changed;
    }
}
