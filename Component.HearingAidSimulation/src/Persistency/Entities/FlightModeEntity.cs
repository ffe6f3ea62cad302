namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Flight mode of one side.
/// </summary>
public class FlightModeEntity : SwitchEntity
{
}
