using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using System.Text.Json;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Acoustic address rows of one fake hearing system.
/// </summary>
internal class AcousticAddressRepository : FeatureRepository<AcousticAddressEntity, AcousticAddress>, IAcousticAddressRepository
{
    public AcousticAddressRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.AcousticAddressSupported;

    protected override AcousticAddress Read(AcousticAddressEntity entity) => JsonSerializer.Deserialize<AcousticAddress>(entity.Address);

    protected override void Write(AcousticAddressEntity entity, AcousticAddress value) => entity.Address = JsonSerializer.Serialize(value);

    public Task<bool> CanGetArcAddressAsync(Side side) => ReadAsync(side, entity => entity.CanGetArcAddress);

    public Task<bool> CanGetAsync(Side side) => ReadAsync(side, entity => entity.CanGet);

    public Task<bool> CanWriteArcAddressAsync(Side side) => ReadAsync(side, entity => entity.CanWriteArcAddress);

    public Task<bool> CanWriteAsync(Side side) => ReadAsync(side, entity => entity.CanWrite);

    public Task<bool> IsArcFeatureSupportedAsync(Side side) => ReadAsync(side, entity => entity.IsArcFeatureSupported);

    public Task<bool> IsSupportedAsync(Side side) => ReadAsync(side, entity => entity.IsSupported);
}
