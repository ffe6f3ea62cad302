/*
 * Signals that a persistence lookup found no matching record, carrying only a message.
 */
using RENBEVIA.Foundation.General;

namespace Component.HearingAidSimulation.Persistency.Core;

public class EntityNotFoundException : SimulationPersistencyException
{
    public EntityNotFoundException(string message) : base(message)
    {
    }
}
