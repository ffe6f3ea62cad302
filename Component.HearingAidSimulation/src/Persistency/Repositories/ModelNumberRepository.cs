using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Model number rows of one fake hearing system.
/// </summary>
internal class ModelNumberRepository : FeatureRepository<ModelNumberEntity, string>, IRepository<string>
{
    public ModelNumberRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override string Read(ModelNumberEntity entity) => entity.ModelNumber;

    protected override void Write(ModelNumberEntity entity, string value) => entity.ModelNumber = value;
}
