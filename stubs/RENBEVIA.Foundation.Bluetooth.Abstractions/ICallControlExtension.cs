// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Call control of the hearing instruments.
    /// </summary>
    public interface ICallControlExtension : IExtension
    {
        /// <summary>
        /// Enables call control on the addressed sides.
        /// </summary>
        Task<bool> EnableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken = default);

        /// <summary>
        /// Disables call control on the addressed sides.
        /// </summary>
        Task<bool> DisableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken = default);

        /// <summary>
        /// Call control support of one side.
        /// </summary>
        Task<CallControlSupport> GetSupportAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Whether call control is enabled on one side.
        /// </summary>
        Task<bool> IsEnabledAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Raised when call control changes.
        /// </summary>
        event EventHandler<CallControlSupport> Changed;
    }
}
