/*
 * Adds the digital-assistant table to the simulation's entity setup. CreateEntityTable creates the
 * table for DigitalAssistantEntity, and CreateEntity inserts the rows for one hearing system.
 */
using Component.HearingAidSimulation.Abstraction.Persistency;
using DryIoc;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Entities;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

class DigitalAssistantEntityFactory : IEntityFactory
{
    readonly IContainer _container;
    readonly IDatabaseFacade _databaseFacade;

    public DigitalAssistantEntityFactory(IContainer container,
                                        IDatabaseFacade databaseFacade)
    {
        _container = container;
        _databaseFacade = databaseFacade;
    }

    public async Task CreateEntityTable() =>
        await _databaseFacade.CreateTableAsync(typeof(DigitalAssistantEntity));

    /// <summary>
    /// The creator takes the hearing system in its constructor, so it is resolved per call with
    /// that entity as an argument.
    /// </summary>
    public async Task CreateEntity(HearingSystemEntity hearingSystem) =>
        await _container
            .ResolveForHearingSystem<DigitalAssistantCreator>(hearingSystem)
            .InsertEntity();

}
