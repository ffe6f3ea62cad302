using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Firmware version of one side.
/// </summary>
public class FirmwareVersionEntity : SideEntity
{
    public string FirmwareVersion { get; set; } = "1.0.0";
}
