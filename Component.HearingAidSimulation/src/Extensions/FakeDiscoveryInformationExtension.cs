/*
 * Serves simulated discovery data for each side by forwarding each call to a discovery information
 * repository. The data includes address, names, serial number, partner ID, brand and HiType.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    internal class FakeDiscoveryInformationExtension : IDiscoveryInformationExtension
    {
        private readonly IDiscoveryInformationRepository _repository;

        public FakeDiscoveryInformationExtension(IDiscoveryInformationRepository repository)
        {
            _repository = repository;
        }

        public string GetAddress(Side side)
        {
            return _repository.GetAddress(side);
        }

        public async ValueTask<Brand> GetBrandAsync(Side side, CancellationToken cancellationToken)
        {
            // await binds before ??, so a null brand from the repository becomes Brand.Unknown and
            // callers never receive null.
            return await _repository.GetBrandAsync(side) ?? Brand.Unknown;
        }

        public async Task<ulong> GetHiTypeAsync(Side side, CancellationToken cancellationToken)
        {
            // The value passes through unchanged; no fallback is applied here, unlike the brand.
            return await _repository.GetHiTypeAsync(side);
        }

        public Guid GetGuid(Side side)
        {
            return _repository.GetGuid(side);
        }

        public string GetName(Side side)
        {
            return _repository.GetName(side);
        }

        public string GetPartnerId(Side side)
        {
            return _repository.GetPartnerId(side);
        }

        public string GetSerialNumber(Side side)
        {
            return _repository.GetSerialNumber(side);
        }

        public bool IsAddressValid(Side side)
        {
            return _repository.IsAddressValid(side);
        }

        public bool IsConfiguredBinaural(Side side)
        {
            return _repository.IsConfiguredBinaural(side);
        }

        /// <summary>
        /// This is derived, not stored: every side is exactly one of binaural or monaural, so a
        /// repository reporting binaural as false makes the side monaural.
        /// </summary>
        public bool IsConfiguredMonaural(Side side)
        {
            return !IsConfiguredBinaural(side);
        }

        public string GetShortName(Side side)
        {
            return _repository.GetShortName(side);
        }
    }
}
