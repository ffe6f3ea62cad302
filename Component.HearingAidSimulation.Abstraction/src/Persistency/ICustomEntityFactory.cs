/*
 * Entity factory that also takes registrations pairing an entity type with a creator type.
 */
namespace Component.HearingAidSimulation.Abstraction.Persistency;

public interface ICustomEntityFactory : IEntityFactory
{
    void RegisterCreator<TEntity, TCreator>();
}
