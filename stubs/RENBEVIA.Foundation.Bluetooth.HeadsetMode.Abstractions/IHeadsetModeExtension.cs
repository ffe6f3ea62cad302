// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions
{
    /// <summary>
    /// Headset mode of the hearing instruments: phone calls with the hearing instruments' own microphones.
    /// </summary>
    public interface IHeadsetModeExtension : IExtension
    {
        /// <summary>
        /// Whether one side offers headset mode.
        /// </summary>
        Task<bool> IsSupportedAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Whether a call is being streamed right now.
        /// </summary>
        ValueTask<bool> IsStreamingActiveAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Whether headset mode is enabled on one side.
        /// </summary>
        ValueTask<bool> IsEnabledAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Enables headset mode on the addressed sides; true on success.
        /// </summary>
        Task<bool> EnableAsync(CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);

        /// <summary>
        /// Disables headset mode on the addressed sides; true on success.
        /// </summary>
        Task<bool> DisableAsync(CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);
    }
}
