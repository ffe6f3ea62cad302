using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Slider value of one side, with the slider's highest position.
/// </summary>
public abstract class SliderEntity : SideEntity
{
    public int? SliderValue { get; set; } = 8;

    public int? Percentage { get; set; } = 50;

    public int MaximalPosition { get; set; } = 16;
}
