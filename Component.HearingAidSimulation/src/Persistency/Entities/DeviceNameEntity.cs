using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Names of one side.
/// </summary>
public class DeviceNameEntity : SideEntity
{
    public string Name { get; set; } = "Fake hearing aid";

    public string ShortName { get; set; } = "Fake";

    public bool CanWrite { get; set; } = true;
}
