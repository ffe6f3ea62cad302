// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Tone the hearing instruments play on call control.
    /// </summary>
    public interface ICallControlIndicatorExtension : IExtension
    {
        /// <summary>
        /// Whether one side has the indicator.
        /// </summary>
        Task<bool> IsSupportedAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Whether the indicator is enabled on one side.
        /// </summary>
        Task<bool> IsEnabledAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Enables the indicator on the addressed sides; true on success.
        /// </summary>
        Task<bool> EnableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken = default);

        /// <summary>
        /// Disables the indicator on the addressed sides; true on success.
        /// </summary>
        Task<bool> DisableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken = default);
    }
}
