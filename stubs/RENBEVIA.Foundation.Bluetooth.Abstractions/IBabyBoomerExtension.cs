// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Baby boomer mode of the hearing instruments.
    /// </summary>
    public interface IBabyBoomerExtension : IWritableExtension<BabyBoomer>
    {
        /// <summary>
        /// What keeps the mode from being enabled on the side.
        /// </summary>
        Task<ModeLimitations> CanBeEnabledAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the mode can be read on the side.
        /// </summary>
        ValueTask<bool> CanGetAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Raised when a side's mode changes.
        /// </summary>
        event EventHandler<BabyBoomerStateChangedArgs> Changed;
    }
}
