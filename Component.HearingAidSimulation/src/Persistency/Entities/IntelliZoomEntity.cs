using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Directional microphone setting of one side.
/// </summary>
public class IntelliZoomEntity : SideEntity
{
    public IntelliZoom IntelliZoom { get; set; }
}
