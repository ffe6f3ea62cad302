using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Speech in loud noise focus rows of one fake hearing system.
/// </summary>
internal class SlnfRepository : FeatureRepository<SlnfEntity, Slnf>, ISlnfRepository
{
    public SlnfRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.SlnfSupported;

    protected override Slnf Read(SlnfEntity entity) => entity.Slnf;

    protected override void Write(SlnfEntity entity, Slnf value) => entity.Slnf = value;

    public Task<bool> CanGetAsync(Side side) => ReadAsync(side, entity => entity.CanGet);
}
