using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Temporary mode of one side.
/// </summary>
public class ThisEntity : SideEntity
{
    public TemporaryHearingInstrumentSetting Setting { get; set; }

    public ModeLimitations Limitations { get; set; }
}
