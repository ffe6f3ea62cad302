using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// A feature of one side that is switched on or off; offered and off by default.
/// </summary>
public abstract class SwitchEntity : SideEntity
{
    public bool IsSupported { get; set; } = true;

    public bool IsEnabled { get; set; }
}
