// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Streaming of the hearing instruments.
    /// </summary>
    public interface IStreamingExtension : IExtension
    {
        /// <summary>
        /// Streaming source of one side.
        /// </summary>
        ValueTask<StreamingSource> GetSourceAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Accessories bonded to one side.
        /// </summary>
        ValueTask<BondedAccessories> GetAvailableDevicesAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Writes the streaming volume to the addressed sides; true on success.
        /// </summary>
        Task<bool> WriteVolumeAsync(IStreamingVolume volume, CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);
    }
}
