// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Battery of the hearing instruments.
    /// </summary>
    public interface IBatteryExtension : IExtension
    {
        /// <summary>
        /// Whether the power-on delay can be read.
        /// </summary>
        ValueTask<bool> CanGetPowerOnDelayAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Battery level of one side.
        /// </summary>
        ValueTask<BatteryLevel> GetBatteryLevelAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Low battery beep interval of one side.
        /// </summary>
        ValueTask<BeepInterval> GetLowBatteryBeepIntervalAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Power-on delay of one side.
        /// </summary>
        ValueTask<Delay> GetPowerOnDelayAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Whether the side is rechargeable.
        /// </summary>
        ValueTask<bool> IsRechargeableAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Writes the low battery beep interval; true on success.
        /// </summary>
        Task<bool> WriteLowBatteryBeepIntervalAsync(BeepInterval beepInterval, CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);

        /// <summary>
        /// Writes the power-on delay; true on success.
        /// </summary>
        Task<bool> WritePowerOnDelayAsync(Delay powerOnDelay, CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both);

        /// <summary>
        /// Low battery indicator of one side.
        /// </summary>
        ValueTask<SystemSoundIndicator> GetLowBatteryIndicatorAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Raised when a side's battery level changes.
        /// </summary>
        event EventHandler<BatteryLevelChangedArgs> BatteryLevelChanged;

        /// <summary>
        /// Raised when a side's beep interval changes.
        /// </summary>
        event EventHandler<LowBatteryBeepIntervalChangedArgs> LowBatteryBeepIntervalChanged;

        /// <summary>
        /// Raised when a side's power-on delay changes.
        /// </summary>
        event EventHandler<PowerOnDelayChangedArgs> PowerOnDelayChanged;
    }
}
