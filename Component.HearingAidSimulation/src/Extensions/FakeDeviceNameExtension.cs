/*
 * Simulates device naming for each side. Reads of the full name, the short name and write
 * permission come from the device name repository. A write stores one name for each side the
 * receiver side names.
 */
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Utilities;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    public class FakeDeviceNameExtension : IDeviceNameExtension
    {
        private readonly IDeviceNameRepository _repository;

        public FakeDeviceNameExtension(IDeviceNameRepository repository)
        {
            _repository = repository;
        }

        public async ValueTask<bool> CanWriteAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.CanWriteAsync(side);
        }

        public async ValueTask<string> GetAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetAsync(side);
        }

        public async ValueTask<string> GetShortNameAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetShortNameAsync(side);
        }


        /// <summary>
        /// Defaults to both sides and writes the same name to left, then right. No change event is
        /// raised, and true is returned even when neither side is selected.
        /// </summary>
        public async Task<bool> WriteAsync(string deviceName, CancellationToken cancellationToken,
            ReceiverSide receiverSide = ReceiverSide.Both)
        {
            if (receiverSide.HasLeft()) await _repository.WriteDeviceNameAsync(Side.Left, deviceName);

            if (receiverSide.HasRight()) await _repository.WriteDeviceNameAsync(Side.Right, deviceName);

            return true;
        }
    }
}
