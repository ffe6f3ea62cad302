using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Motion sensor of one side; the last written information is stored as JSON.
/// </summary>
public class MotionEntity : SideEntity
{
    public bool CanWriteInformation { get; set; } = true;

    public bool IsMotionSensorAvailable { get; set; } = true;

    public string MotionInformation { get; set; }
}
