using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Model number of one side.
/// </summary>
public class ModelNumberEntity : SideEntity
{
    public string ModelNumber { get; set; } = "FAKE-1";
}
