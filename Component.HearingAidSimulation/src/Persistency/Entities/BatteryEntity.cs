using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Battery of one side.
/// </summary>
public class BatteryEntity : SideEntity
{
    public int Percentage { get; set; } = 80;

    public BeepInterval? LowBatteryBeepInterval { get; set; } = BeepInterval.FiveMinutes;

    public Delay? PowerOnDelay { get; set; } = Delay.Normal;

    public bool CanGetPowerOnDelay { get; set; } = true;

    public bool IsRechargeable { get; set; } = true;

    public SystemSoundIndicator? LowBatteryIndicator { get; set; }
}
