using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Call control of one side.
/// </summary>
public class CallControlEntity : SideEntity
{
    public CallControlSupport CallControl { get; set; } = CallControlSupport.Yes;

    public bool CanGet { get; set; } = true;

    public bool IsSupported { get; set; } = true;
}
