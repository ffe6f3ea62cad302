using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Discovery rows of one fake hearing system.
/// </summary>
internal class DiscoveryInformationRepository : FeatureRepository<DiscoveryInformationEntity, Brand>, IDiscoveryInformationRepository
{
    public DiscoveryInformationRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override Brand Read(DiscoveryInformationEntity entity) => entity.Brand;

    protected override void Write(DiscoveryInformationEntity entity, Brand value) => entity.Brand = value;

    public async Task<Brand?> GetBrandAsync(Side side) => await GetValue(side);

    public Task<ulong> GetHiTypeAsync(Side side) => ReadAsync(side, entity => entity.HiType);

    public Guid GetGuid(Side side) => QueryEntity(side).Guid;

    public bool IsAddressValid(Side side) => QueryEntity(side).IsAddressValid;

    public bool IsConfiguredBinaural(Side side) => QueryEntity(side).IsConfiguredBinaural;

    public string GetPartnerId(Side side) => QueryEntity(side).PartnerId;

    public string GetAddress(Side side) => QueryEntity(side).Address;

    public string GetName(Side side) => QueryEntity(side).Name;

    public string GetShortName(Side side) => QueryEntity(side).ShortName;

    public string GetSerialNumber(Side side) => QueryEntity(side).SerialNumber;
}
