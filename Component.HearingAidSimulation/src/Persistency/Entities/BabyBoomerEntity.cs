using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Baby boomer mode of one side.
/// </summary>
public class BabyBoomerEntity : SideEntity
{
    public BabyBoomer BabyBoomer { get; set; }

    public ModeLimitations Limitations { get; set; }

    public bool CanGet { get; set; } = true;

    public bool IsSupported { get; set; } = true;
}
