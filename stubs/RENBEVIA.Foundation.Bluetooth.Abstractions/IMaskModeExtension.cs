// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Mask mode of the hearing instruments.
    /// </summary>
    public interface IMaskModeExtension : IWritableExtension<MaskMode>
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
        /// Whether channel gains can be changed in the program.
        /// </summary>
        ValueTask<bool> IsChannelGainModificationSupportedAsync(Side side, ProgramId programId, CancellationToken cancellationToken);

        /// <summary>
        /// Raised when a side's mask mode changes.
        /// </summary>
        event EventHandler<MaskModeChangedArgs> Changed;
    }
}
