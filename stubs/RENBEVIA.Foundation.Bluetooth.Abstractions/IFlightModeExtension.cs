// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Flight mode of the hearing instruments, switched over Bluetooth.
    /// </summary>
    public interface IFlightModeExtension : IExtension
    {
        /// <summary>
        /// Whether one side can be put into flight mode over Bluetooth.
        /// </summary>
        Task<bool> IsSupportedAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Puts the addressed sides into flight mode; true when the command was accepted.
        /// </summary>
        Task<bool> EnableAsync(CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);
    }
}
