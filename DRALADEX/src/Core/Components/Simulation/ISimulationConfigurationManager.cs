namespace DRALADEX.Core.Components.Simulation;

/// <summary>
/// SimulationConfigurationManager of the app.
/// </summary>
public interface ISimulationConfigurationManager
{
}
