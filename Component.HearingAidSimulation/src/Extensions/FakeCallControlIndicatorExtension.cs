using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Call control indicator tone of a fake hearing system, answered from and written to its
    /// stored rows.
    /// </summary>
    internal class FakeCallControlIndicatorExtension : SwitchExtension<ICallControlIndicatorExtension>, ICallControlIndicatorExtension
    {
        public FakeCallControlIndicatorExtension(ISwitchRepository<ICallControlIndicatorExtension> repository, IFakeBleHearingSystem hearingSystem)
            : base(repository, hearingSystem)
        {
        }

        public Task<bool> IsEnabledAsync(Side side, CancellationToken cancellationToken = default) => Repository.IsEnabledAsync(side);

        public Task<bool> EnableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken = default) => SetEnabledAsync(receiverSide, true);

        public Task<bool> DisableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken = default) => SetEnabledAsync(receiverSide, false);
    }
}
