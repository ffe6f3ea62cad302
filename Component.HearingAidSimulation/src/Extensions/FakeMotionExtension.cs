using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Motion sensor of a fake hearing system, answered from its stored rows.
    /// </summary>
    internal class FakeMotionExtension : IMotionExtension
    {
        private readonly IMotionRepository _repository;

        public FakeMotionExtension(IMotionRepository repository)
        {
            _repository = repository;
        }

        public async ValueTask<bool> CanWriteInformationAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.CanWriteInformationAsync(side);
        }

        public async ValueTask<bool> IsMotionSensorAvailableAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.IsMotionSensorAvailableAsync(side);
        }
    }
}
