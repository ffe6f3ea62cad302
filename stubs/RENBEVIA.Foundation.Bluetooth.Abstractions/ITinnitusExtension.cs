// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Tinnitus noiser volume of the hearing instruments.
    /// </summary>
    public interface ITinnitusExtension : ISliderExtension<ITinnitusVolume>
    {
        /// <summary>
        /// Whether the side's tinnitus volume is decoupled.
        /// </summary>
        ValueTask<bool> IsDecoupledAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Raised when a side's tinnitus volume changes.
        /// </summary>
        event EventHandler<TinnitusVolumeChangedArgs> Changed;
    }
}
