using Component.HearingAidSimulation.Extensions;
using RENBEVIA.Foundation.Acoustic.Abstractions.Exceptions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Sidebar.Tests;

/// <summary>
/// Hearing-aid features the simulation does not have, kept per side as a device would.
/// </summary>
internal sealed class Devices : ICallControlExtension, ICallControlIndicatorExtension, IHeadsetModeExtension, ITvStreamerExtension, IFlightModeExtension
{
    private readonly Func<IHearingSystem> _hearingSystem;

    public Devices(Func<IHearingSystem> hearingSystem)
    {
        _hearingSystem = hearingSystem;
    }

    public CallControlSupport Support { get; set; } = CallControlSupport.Tap;

    public Dictionary<Side, bool> CallControl { get; } = new() { [Side.Left] = false, [Side.Right] = false };

    public Dictionary<Side, bool> Indicator { get; } = new() { [Side.Left] = false, [Side.Right] = false };

    public Dictionary<Side, bool> Headset { get; } = new() { [Side.Left] = false, [Side.Right] = false };

    public bool Streaming { get; set; }

    public List<TvStreamer> Streamers { get; } = new();

    public bool RefuseUnpair { get; set; }

    public bool FlightModeSupported { get; set; } = true;

    public event EventHandler<CallControlSupport> Changed;

    private static Task<bool> Write(Dictionary<Side, bool> values, ReceiverSide receiverSide, bool value)
    {
        if (receiverSide is ReceiverSide.Both or ReceiverSide.Left or ReceiverSide.Fitted)
        {
            values[Side.Left] = value;
        }

        if (receiverSide is ReceiverSide.Both or ReceiverSide.Right or ReceiverSide.Fitted)
        {
            values[Side.Right] = value;
        }

        return Task.FromResult(true);
    }

    Task<bool> ICallControlExtension.EnableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken) => Write(CallControl, receiverSide, true);

    Task<bool> ICallControlExtension.DisableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken) => Write(CallControl, receiverSide, false);

    public Task<CallControlSupport> GetSupportAsync(Side side, CancellationToken cancellationToken = default) => Task.FromResult(Support);

    Task<bool> ICallControlExtension.IsEnabledAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(CallControl[side]);

    Task<bool> ICallControlIndicatorExtension.IsSupportedAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(true);

    Task<bool> ICallControlIndicatorExtension.IsEnabledAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(Indicator[side]);

    Task<bool> ICallControlIndicatorExtension.EnableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken) => Write(Indicator, receiverSide, true);

    Task<bool> ICallControlIndicatorExtension.DisableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken) => Write(Indicator, receiverSide, false);

    Task<bool> IHeadsetModeExtension.IsSupportedAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(true);

    public ValueTask<bool> IsStreamingActiveAsync(CancellationToken cancellationToken = default) => ValueTask.FromResult(Streaming);

    ValueTask<bool> IHeadsetModeExtension.IsEnabledAsync(Side side, CancellationToken cancellationToken) => ValueTask.FromResult(Headset[side]);

    Task<bool> IHeadsetModeExtension.EnableAsync(CancellationToken cancellationToken, ReceiverSide receiverSide) => Write(Headset, receiverSide, true);

    Task<bool> IHeadsetModeExtension.DisableAsync(CancellationToken cancellationToken, ReceiverSide receiverSide) => Write(Headset, receiverSide, false);

    public Task<IList<TvStreamer>> GetAllTvStreamerAsync(Side side, CancellationToken cancellationToken = default) => Task.FromResult<IList<TvStreamer>>(Streamers.ToList());

    public Task RemoveTvStreamerAsync(Side side, TvStreamer tvStreamer, CancellationToken cancellationToken = default)
    {
        if (RefuseUnpair)
        {
            throw new OperationNotSupportedException("unpair refused");
        }

        Streamers.Remove(tvStreamer);
        return Task.CompletedTask;
    }

    Task<bool> IFlightModeExtension.IsSupportedAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(FlightModeSupported);

    Task<bool> IFlightModeExtension.EnableAsync(CancellationToken cancellationToken, ReceiverSide receiverSide)
    {
        if (receiverSide == ReceiverSide.Right)
        {
            ((FakeDeviceStateExtension)_hearingSystem().DeviceState()).SetConnectionStatus(ReceiverSide.Both, ConnectionStatus.No);
        }

        return Task.FromResult(true);
    }

    public (Type, IExtension)[] All =>
    [
        (typeof(ICallControlExtension), this), (typeof(ICallControlIndicatorExtension), this), (typeof(IHeadsetModeExtension), this),
        (typeof(ITvStreamerExtension), this), (typeof(IFlightModeExtension), this)
    ];
}
