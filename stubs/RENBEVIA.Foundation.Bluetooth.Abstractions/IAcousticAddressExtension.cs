// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Acoustic address of the hearing instruments.
    /// </summary>
    public interface IAcousticAddressExtension : IReadableExtension<AcousticAddress>
    {
        /// <summary>
        /// Raised when a side's address changes.
        /// </summary>
        event EventHandler<AcousticAddressChangedArgs> Changed;

        /// <summary>
        /// Whether the acoustic link address can be read.
        /// </summary>
        ValueTask<bool> CanGetArcAddress(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the address can be read.
        /// </summary>
        ValueTask<bool> CanGetAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the acoustic link address can be written.
        /// </summary>
        ValueTask<bool> CanWriteArcAddressAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the address can be written.
        /// </summary>
        ValueTask<bool> CanWriteAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the acoustic link feature is supported.
        /// </summary>
        ValueTask<bool> IsArcFeatureSupportedAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the address is supported.
        /// </summary>
        ValueTask<bool> IsSupportedAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Updates the address of the addressed sides.
        /// </summary>
        Task<bool> UpdateAsync(CancellationToken cancellationToken, ReceiverSide receiverSide);
    }
}
