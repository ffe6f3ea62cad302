using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Baby boomer mode rows of one fake hearing system.
/// </summary>
internal class BabyBoomerRepository : FeatureRepository<BabyBoomerEntity, BabyBoomer>, IBabyBoomerRepository
{
    public BabyBoomerRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.BabyBoomerSupported;

    protected override BabyBoomer Read(BabyBoomerEntity entity) => entity.BabyBoomer;

    protected override void Write(BabyBoomerEntity entity, BabyBoomer value) => entity.BabyBoomer = value;

    public Task<ModeLimitations> CanBeEnabledAsync(Side side) => ReadAsync(side, entity => entity.Limitations);

    public Task<bool> CanGetAsync(Side side) => ReadAsync(side, entity => entity.CanGet);

    public Task<bool> IsSupportedAsync(Side side) => ReadAsync(side, entity => entity.IsSupported);
}
