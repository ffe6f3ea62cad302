using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Hardware platform of one side.
/// </summary>
public class PlatformEntity : SideEntity
{
    public Platform Platform { get; set; } = Platform.P4;
}
