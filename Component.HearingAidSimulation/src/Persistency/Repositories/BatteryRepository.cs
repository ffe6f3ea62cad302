using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Battery rows of one fake hearing system.
/// </summary>
internal class BatteryRepository : SideRepository<BatteryEntity>, IBatteryRepository
{
    public BatteryRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public Task<bool> CanGetPowerOnDelayAsync(Side side) => ReadAsync(side, entity => entity.CanGetPowerOnDelay);

    public Task<BatteryLevel> GetBatteryLevelAsync(Side side) => ReadAsync(side, entity => new BatteryLevel(entity.Percentage));

    public Task<BeepInterval?> GetLowBatteryBeepIntervalAsync(Side side) => ReadAsync(side, entity => entity.LowBatteryBeepInterval);

    public Task<Delay?> GetPowerOnDelayAsync(Side side) => ReadAsync(side, entity => entity.PowerOnDelay);

    public Task<bool> IsRechargeableAsync(Side side) => ReadAsync(side, entity => entity.IsRechargeable);

    public Task WriteLowBatteryBeepInterval(Side side, BeepInterval interval) => ChangeAsync(side, entity => entity.LowBatteryBeepInterval = interval);

    public Task WritePowerOnDelayAsync(Side side, Delay delay) => ChangeAsync(side, entity => entity.PowerOnDelay = delay);

    public Task<SystemSoundIndicator?> GetLowBatteryIndicatorAsync(Side side) => ReadAsync(side, entity => entity.LowBatteryIndicator);

    public Task WriteBatteryLevelAsync(Side side, BatteryLevel level) => ChangeAsync(side, entity => entity.Percentage = level.Percentage);
}
