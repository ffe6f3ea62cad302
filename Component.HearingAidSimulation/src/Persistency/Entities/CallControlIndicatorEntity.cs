namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Call control indicator tone of one side.
/// </summary>
public class CallControlIndicatorEntity : SwitchEntity
{
}
