using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Platform rows of one fake hearing system.
/// </summary>
internal class PlatformRepository : FeatureRepository<PlatformEntity, Platform>, IRepository<Platform>
{
    public PlatformRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.PlatformSupported;

    protected override Platform Read(PlatformEntity entity) => entity.Platform;

    protected override void Write(PlatformEntity entity, Platform value) => entity.Platform = value;
}
