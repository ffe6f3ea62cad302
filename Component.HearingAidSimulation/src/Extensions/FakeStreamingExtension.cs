using System;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Utilities;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Streaming of a fake hearing system, kept in its stored rows.
    /// </summary>
    internal class FakeStreamingExtension : IStreamingExtension
    {
        private readonly IStreamingRepository _repository;

        public FakeStreamingExtension(IStreamingRepository repository)
        {
            _repository = repository;
            _repository.StreamingSourceChanged += (_, args) => SourceChanged?.Invoke(this, new StreamingChangedArgs(args.Side));
            _repository.VolumeChanged += (_, args) => VolumeChanged?.Invoke(this, new StreamingChangedArgs(args.Side));
            _repository.DeviceAvailabilityChanged += (_, args) => DeviceAvailabilityChanged?.Invoke(this, new StreamingChangedArgs(args.Side));
        }

        public event EventHandler<StreamingChangedArgs>? SourceChanged;

        public event EventHandler<StreamingChangedArgs>? VolumeChanged;

        public event EventHandler<StreamingChangedArgs>? DeviceAvailabilityChanged;

        public async ValueTask<IStreamingVolume> GetVolumeAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetValue(side);
        }

        public async ValueTask<int> GetMaximalPositionAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetMaximalPositionAsync(side);
        }

        public async Task EnableStreamingDeviceAsync(StreamingDevice streamingDevice, CancellationToken cancellationToken, ReceiverSide receiverSide)
        {
            if (receiverSide.HasLeft()) await _repository.EnableStreamingDeviceAsync(Side.Left, streamingDevice);

            if (receiverSide.HasRight()) await _repository.EnableStreamingDeviceAsync(Side.Right, streamingDevice);
        }

        public async Task DisableStreamingDeviceAsync(StreamingDevice streamingDevice, CancellationToken cancellationToken, ReceiverSide receiverSide)
        {
            if (receiverSide.HasLeft()) await _repository.DisableStreamingDeviceAsync(Side.Left, streamingDevice);

            if (receiverSide.HasRight()) await _repository.DisableStreamingDeviceAsync(Side.Right, streamingDevice);
        }

        public async ValueTask<StreamingSource> GetSourceAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetStreamingSourceAsync(side) ?? StreamingSource.Unknown;
        }

        public async ValueTask<BondedAccessories> GetAvailableDevicesAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetAvailableDevices(side);
        }

        public async Task<bool> WriteVolumeAsync(IStreamingVolume volume, CancellationToken cancellationToken, ReceiverSide receiverSide)
        {
            if (receiverSide.HasLeft()) await _repository.UpdateAsync(Side.Left, volume);

            if (receiverSide.HasRight()) await _repository.UpdateAsync(Side.Right, volume);

            return true;
        }
    }
}
