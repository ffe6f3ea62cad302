using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Tinnitus volume rows of one fake hearing system.
/// </summary>
internal class TinnitusRepository : SliderRepository<TinnitusEntity, ITinnitusVolume>, ITinnitusRepository
{
    public TinnitusRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.TinnitusSupported;

    protected override void Write(TinnitusEntity entity, ITinnitusVolume value)
    {
        entity.SliderValue = value.SliderValue;
        entity.Percentage = value.Percentage;
    }

    public Task<bool> IsDecoupledAsync(Side side) => ReadAsync(side, entity => entity.IsDecoupled);
}
