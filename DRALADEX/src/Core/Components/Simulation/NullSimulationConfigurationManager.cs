namespace DRALADEX.Core.Components.Simulation;

/// <summary>
/// NullSimulationConfigurationManager of the app.
/// </summary>
public class NullSimulationConfigurationManager : ISimulationConfigurationManager
{
}
