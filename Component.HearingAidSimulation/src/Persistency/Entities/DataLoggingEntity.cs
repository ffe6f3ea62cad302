using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Data logger of one side.
/// </summary>
public class DataLoggingEntity : SideEntity
{
    public string UniquePatientId { get; set; } = Guid.NewGuid().ToString();
}
