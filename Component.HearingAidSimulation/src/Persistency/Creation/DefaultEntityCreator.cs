using Component.HearingAidSimulation.Abstraction.Creation;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;

namespace Component.HearingAidSimulation.Persistency.Creation;

/// <summary>
/// Stores a left and a right row that keep the defaults their entity type sets.
/// </summary>
internal class DefaultEntityCreator<TEntity> : EntityCreator<TEntity>
    where TEntity : SideEntity, new()
{
    public DefaultEntityCreator(IDatabaseFacade databaseFacade, HearingSystemEntity hearingSystemEntity)
        : base(databaseFacade, hearingSystemEntity)
    {
    }

    protected override void FillEntity(TEntity left, TEntity right)
    {
    }
}
