/*
 * Per-side discovery data for a simulated device: brand and HiType fetched asynchronously, and
 * Guid, address validity, names, serial number, partner id and binaural flag returned
 * synchronously.
 */
using System;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IDiscoveryInformationRepository : IRepository<Brand>
{
    Task<Brand?> GetBrandAsync(Side side);

    Task<ulong> GetHiTypeAsync(Side side);

    Guid GetGuid(Side side);

    bool IsAddressValid(Side side);

    bool IsConfiguredBinaural(Side side);

    string GetPartnerId(Side side);

    string GetAddress(Side side);

    string GetName(Side side);

    string GetShortName(Side side);

    string GetSerialNumber(Side side);
}
