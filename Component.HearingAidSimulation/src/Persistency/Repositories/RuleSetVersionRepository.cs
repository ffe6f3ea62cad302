using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Rule set version rows of one fake hearing system.
/// </summary>
internal class RuleSetVersionRepository : FeatureRepository<RuleSetVersionEntity, Version>, IRuleSetVersionRepository
{
    public RuleSetVersionRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.RuleSetVersionSupported;

    protected override Version Read(RuleSetVersionEntity entity) => Version.Parse(entity.RuleSetVersion);

    protected override void Write(RuleSetVersionEntity entity, Version value) => entity.RuleSetVersion = value.ToString();

    public bool HasRuleSet(Side side) => QueryEntity(side).HasRuleSet;
}
