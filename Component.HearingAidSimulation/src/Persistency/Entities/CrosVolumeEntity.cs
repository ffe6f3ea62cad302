namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// CROS volume of one side.
/// </summary>
public class CrosVolumeEntity : SliderEntity
{
    public bool IsCros { get; set; }

    public bool IsBiCros { get; set; }
}
