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
