// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Sound balance of the hearing instruments.
    /// </summary>
    public interface ISoundBalanceExtension : ISliderExtension<ISoundBalance>
    {
        /// <summary>
        /// Raised when a side's sound balance changes.
        /// </summary>
        event EventHandler<SoundBalanceChangedArgs> Changed;
    }
}
