using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Repository of a slider feature; the value read back is a <see cref="UniversalVolume"/>.
/// </summary>
internal abstract class SliderRepository<TEntity, T> : FeatureRepository<TEntity, T>, ISliderRepository<T>
    where TEntity : SliderEntity, new()
{
    protected SliderRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public Task<int> GetMaximalPositionAsync(Side side) => ReadAsync(side, entity => entity.MaximalPosition);

    protected override T Read(TEntity entity) => (T)(object)new UniversalVolume(entity.SliderValue, entity.Percentage);
}
