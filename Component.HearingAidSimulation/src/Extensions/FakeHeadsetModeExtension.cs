using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Headset mode of a fake hearing system, answered from and written to its stored rows.
    /// </summary>
    internal class FakeHeadsetModeExtension : SwitchExtension<IHeadsetModeExtension>, IHeadsetModeExtension
    {
        private readonly IHeadsetModeRepository _repository;

        public FakeHeadsetModeExtension(IHeadsetModeRepository repository, IFakeBleHearingSystem hearingSystem)
            : base(repository, hearingSystem)
        {
            _repository = repository;
        }

        public async ValueTask<bool> IsStreamingActiveAsync(CancellationToken cancellationToken = default) =>
            await _repository.IsStreamingActiveAsync(HearingSystem.MasterSide);

        public async ValueTask<bool> IsEnabledAsync(Side side, CancellationToken cancellationToken = default) => await _repository.IsEnabledAsync(side);

        public Task<bool> EnableAsync(CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both) =>
            SetEnabledAsync(receiverSide, true);

        public Task<bool> DisableAsync(CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both) =>
            SetEnabledAsync(receiverSide, false);
    }
}
