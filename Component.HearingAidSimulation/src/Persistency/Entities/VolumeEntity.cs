namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Volume of one side.
/// </summary>
public class VolumeEntity : SliderEntity
{
    public bool CanAdjustIndependently { get; set; } = true;

    public bool IsDecoupled { get; set; }
}
