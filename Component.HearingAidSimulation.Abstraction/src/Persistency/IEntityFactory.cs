/*
 * Creates the table for one entity type and writes rows for a given hearing system.
 */
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Abstraction.Persistency;

public interface IEntityFactory
{
    Task CreateEntityTable();

    Task CreateEntity(HearingSystemEntity hearingSystem);
}
