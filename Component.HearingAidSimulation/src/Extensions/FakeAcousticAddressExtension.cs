/*
 * Fake acoustic-address extension that answers each capability query by passing the side to an
 * acoustic-address repository and returning the boolean it yields, so whatever the repository
 * reports decides support. The cancellation tokens are accepted only to satisfy the interface and
 * are never handed on to the repository. UpdateAsync does no work and completes at once with true.
 */
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    internal class FakeAcousticAddressExtension : Extension<AcousticAddress>, IAcousticAddressExtension
    {
        /// <summary>
        /// This is the same repository instance the base constructor receives, kept here for the
        /// capability queries below.
        /// </summary>
        private readonly IAcousticAddressRepository _acousticAddressRepository;
        public FakeAcousticAddressExtension(IAcousticAddressRepository acousticAddressRepository) : base(acousticAddressRepository)
        {
            _acousticAddressRepository = acousticAddressRepository;
        }
        public event EventHandler<AcousticAddressChangedArgs>? Changed;
        /// <summary>
        /// Every query follows one shape: await the repository call for the given side and return
        /// its result unchanged. The token is not forwarded, so cancelling has no effect on the
        /// call.
        /// </summary>
        public async ValueTask<bool> CanGetArcAddress(Side side, CancellationToken cancellationToken)
        {
            return await _acousticAddressRepository.CanGetArcAddressAsync(side);
        }

        public async ValueTask<bool> CanGetAsync(Side side, CancellationToken cancellationToken)
        {
            return await _acousticAddressRepository.CanGetAsync(side);
        }

        public async ValueTask<bool> CanWriteArcAddressAsync(Side side, CancellationToken cancellationToken)
        {
            return await _acousticAddressRepository.CanWriteArcAddressAsync(side);
        }

        public async ValueTask<bool> CanWriteAsync(Side side, CancellationToken cancellationToken)
        {
            return await _acousticAddressRepository.CanWriteAsync(side);
        }

        public async ValueTask<bool> IsArcFeatureSupportedAsync(Side side, CancellationToken cancellationToken)
        {
            return await _acousticAddressRepository.IsArcFeatureSupportedAsync(side);
        }

        public async ValueTask<bool> IsSupportedAsync(Side side, CancellationToken cancellationToken)
        {
            return await _acousticAddressRepository.IsSupportedAsync(side);
        }

        /// <summary>
        /// Completes synchronously with true whatever the token or receiver side, so callers always
        /// see the update as having succeeded.
        /// </summary>
        public Task<bool> UpdateAsync(CancellationToken cancellationToken, ReceiverSide receiverSide)
        {
            return Task.FromResult(true);
        }

        
    }
}
