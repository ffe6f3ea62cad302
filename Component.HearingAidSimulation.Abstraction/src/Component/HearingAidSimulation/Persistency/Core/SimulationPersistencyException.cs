/*
 * Abstract base for persistence errors in the simulation; subclasses pass their message straight
 * to AppBaseException.
 */
using RENBEVIA.Foundation.General;

namespace Component.HearingAidSimulation.Persistency.Core;

public abstract class SimulationPersistencyException : AppBaseException
{
    protected SimulationPersistencyException(string message) : base(message)
    {
    }
}
