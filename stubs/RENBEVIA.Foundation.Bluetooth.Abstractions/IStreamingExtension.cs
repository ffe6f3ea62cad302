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

        /// <summary>
        /// Streaming volume of one side.
        /// </summary>
        ValueTask<IStreamingVolume> GetVolumeAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Highest streaming volume of one side.
        /// </summary>
        ValueTask<int> GetMaximalPositionAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Starts streaming from the device on the addressed sides.
        /// </summary>
        Task EnableStreamingDeviceAsync(StreamingDevice streamingDevice, CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);

        /// <summary>
        /// Stops streaming from the device on the addressed sides.
        /// </summary>
        Task DisableStreamingDeviceAsync(StreamingDevice streamingDevice, CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);

        /// <summary>
        /// Raised when a side's streaming source changes.
        /// </summary>
        event EventHandler<StreamingChangedArgs> SourceChanged;

        /// <summary>
        /// Raised when a side's streaming volume changes.
        /// </summary>
        event EventHandler<StreamingChangedArgs> VolumeChanged;

        /// <summary>
        /// Raised when a side's bonded or enabled streaming devices change.
        /// </summary>
        event EventHandler<StreamingChangedArgs> DeviceAvailabilityChanged;
    }
}
