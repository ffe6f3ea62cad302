/*
 * Per-side battery data for a simulated device: level, rechargeability, low-battery beep interval
 * and indicator, and power-on delay. Several getters return nullable values, so callers must
 * handle a missing result, and CanGetPowerOnDelayAsync tells whether that delay can be read.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IBatteryRepository : IRepository
{
    Task<bool> CanGetPowerOnDelayAsync(Side side);

    Task<BatteryLevel> GetBatteryLevelAsync(Side side);

    Task<BeepInterval?> GetLowBatteryBeepIntervalAsync(Side side);

    Task<Delay?> GetPowerOnDelayAsync(Side side);

    Task<bool> IsRechargeableAsync(Side side);

    Task WriteLowBatteryBeepInterval(Side side, BeepInterval interval);

    Task WritePowerOnDelayAsync(Side side, Delay delay);

    Task<SystemSoundIndicator?> GetLowBatteryIndicatorAsync(Side side);
    Task WriteBatteryLevelAsync(Side side, BatteryLevel level);
}
