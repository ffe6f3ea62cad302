namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Tinnitus noiser volume of one side.
/// </summary>
public class TinnitusEntity : SliderEntity
{
    public bool IsDecoupled { get; set; }
}
