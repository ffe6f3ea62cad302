/*
 * Serves battery-related values per ear by forwarding reads to an IBatteryRepository, and on
 * writes stores the value and then raises a matching event. Getters for optional settings turn a
 * null repository result into an Unknown value. Write methods take a ReceiverSide, handle the left
 * ear before the right, and raise each side's event only after that side's write has completed.
 * None of the methods pass the cancellation token on to the repository.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Utilities;

namespace Component.HearingAidSimulation.Extensions;

[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:変数名の先頭は小文字にする必要があります", Justification = "Ignored")]
public class FakeBatteryExtension : IBatteryExtension
{
    private readonly IBatteryRepository _repository;

    public FakeBatteryExtension(IBatteryRepository repository)
        => _repository = repository;

    public async ValueTask<bool> CanGetPowerOnDelayAsync(Side side, CancellationToken cancellationToken)
        => await _repository.CanGetPowerOnDelayAsync(side);

    public async ValueTask<BatteryLevel> GetBatteryLevelAsync(Side side, CancellationToken cancellationToken)
        => await _repository.GetBatteryLevelAsync(side);

    /// <summary>
    /// A null repository result becomes BeepInterval.Unknown, so callers never receive null.
    /// </summary>
    public async ValueTask<BeepInterval> GetLowBatteryBeepIntervalAsync(Side side, CancellationToken cancellationToken)
        => await _repository.GetLowBatteryBeepIntervalAsync(side) ?? BeepInterval.Unknown;

    public async ValueTask<Delay> GetPowerOnDelayAsync(Side side, CancellationToken cancellationToken)
        => await _repository.GetPowerOnDelayAsync(side) ?? Delay.Unknown;

    public async ValueTask<bool> IsRechargeableAsync(Side side, CancellationToken cancellationToken)
        => await _repository.IsRechargeableAsync(side);

    /// <summary>
    /// Each selected side is written and then announced in turn, so with both sides selected there
    /// are two writes and two LowBatteryBeepIntervalChanged raises, Left first. If a write throws,
    /// the exception propagates, and that side's event and any later side are skipped. The result
    /// is true whenever no exception occurs, including when neither HasLeft nor HasRight holds and
    /// nothing is written.
    /// </summary>
    public async Task<bool> WriteLowBatteryBeepIntervalAsync(
        BeepInterval beepInterval, CancellationToken cancellationToken, ReceiverSide receiverSide)
        {
            if (receiverSide.HasLeft())
            {
                await _repository.WriteLowBatteryBeepInterval(Side.Left, beepInterval);
                RaiseLowBatteryBeepIntervalChanged(Side.Left, beepInterval);
            }

            if (receiverSide.HasRight())
            {
                await _repository.WriteLowBatteryBeepInterval(Side.Right, beepInterval);
                RaiseLowBatteryBeepIntervalChanged(Side.Right, beepInterval);
            }
            return true;
        }

    private void RaiseLowBatteryBeepIntervalChanged(Side side, BeepInterval beepInterval)
        => LowBatteryBeepIntervalChanged?.Invoke(this, new LowBatteryBeepIntervalChangedArgs(side, beepInterval));

    /// <summary>
    /// Same order as WriteLowBatteryBeepIntervalAsync: for each selected side, left before right,
    /// write first and then raise PowerOnDelayChanged.
    /// </summary>
    public async Task<bool> WritePowerOnDelayAsync(Delay powerOnDelay, CancellationToken cancellationToken, ReceiverSide receiverSide)
    {
        if (receiverSide.HasLeft())
        {
            await _repository.WritePowerOnDelayAsync(Side.Left, powerOnDelay);
            RaisePowerOnDelayChanged(Side.Left, powerOnDelay);
        }

        if (receiverSide.HasRight())
        {
            await _repository.WritePowerOnDelayAsync(Side.Right, powerOnDelay);
            RaisePowerOnDelayChanged(Side.Right, powerOnDelay);
        }
        return true;
    }

    private void RaisePowerOnDelayChanged(Side side, Delay delay)
        => PowerOnDelayChanged?.Invoke(this, new PowerOnDelayChangedArgs(side, delay));

    public async ValueTask<SystemSoundIndicator> GetLowBatteryIndicatorAsync(Side side, CancellationToken cancellationToken)
        => await _repository.GetLowBatteryIndicatorAsync(side) ?? SystemSoundIndicator.Unknown;

    /// <summary>
    /// The int is wrapped in a BatteryLevel for storage, but BatteryLevelChanged carries the raw
    /// int. For example, 40 with only the right side selected stores BatteryLevel(40) for
    /// Side.Right and raises one event carrying 40.
    /// </summary>
    public async Task SetBatteryPercentage(ReceiverSide side, int value)
    {
        if (side.HasLeft())
        {
            await _repository.WriteBatteryLevelAsync(Side.Left, new BatteryLevel(value));
            RaiseBatteryLevelChanged(Side.Left, value);
        }

        if (side.HasRight())
        {
            await _repository.WriteBatteryLevelAsync(Side.Right, new BatteryLevel(value));
            RaiseBatteryLevelChanged(Side.Right, value);
        }
    }
    
    private void RaiseBatteryLevelChanged(Side side, int value)
        => BatteryLevelChanged?.Invoke(this, new BatteryLevelChangedArgs(side, value));

    public event EventHandler<BatteryLevelChangedArgs>? BatteryLevelChanged;
    public event EventHandler<LowBatteryBeepIntervalChangedArgs>? LowBatteryBeepIntervalChanged;
    public event EventHandler<PowerOnDelayChangedArgs>? PowerOnDelayChanged;
}
