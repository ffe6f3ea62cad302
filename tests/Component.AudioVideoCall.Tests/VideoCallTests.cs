using System.Net;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.VideoCall;
using Component.HearingAidSimulation.Extensions;
using Component.Permission.Abstractions.Enums;
using DryIoc;
using Microsoft.Maui.Devices;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.AudioVideoCall.Tests;

using Permission = Component.Permission.Abstractions.Models.Permission;

public class VideoCallTests
{
    private const string PortalVideoCall =
        "{\"requestId\":\"r1\",\"sessionId\":\"s1\",\"origin\":2,\"correlationContext\":\"c1\",\"callType\":1}";

    [Fact]
    public async Task IncomingCall_IsPrepared_Joined_Signalled_AndLeft()
    {
        using var host = new VideoCallHost();
        var fake = await host.MakeFakesAvailableAsync();
        var battery = (FakeBatteryExtension)fake.Battery();
        ((FakeDeviceStateExtension)fake.DeviceState()).SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Connected);
        await battery.SetBatteryPercentage(ReceiverSide.Left, 15);
        host.BleHearingSystem = fake;
        host.BleModel = new VideoCallBleModel(PairingType.TelecareBle, SideType.Left);
        var callService = host.Container.Resolve<IAVCallService>();
        var received = new List<MessageReceivedEventArgs>();
        callService.MessageReceived += (_, message) => received.Add(message);

        await callService.StartPrepareCall(PortalVideoCall);
        var strategy = host.Container.Resolve<IVideoCallContext>().VideoCallStrategy;
        strategy.SetUIPreparationStatus(PreparationStatus.Success);
        await strategy.JoinCallAsync(new CallArgs());

        Assert.True(callService.IsCallInProgress);
        Assert.Equal((CallOrigin.Portal, CallType.Video, "s1"), (callService.CallOrigin, callService.CallType, callService.SessionId));
        var tokenRequest = Assert.Single(host.TokenRequests);
        Assert.Contains("\"channelId\":\"s1\"", tokenRequest);
        Assert.Contains("\"deviceId\":\"RTApp_s1\"", tokenRequest);
        Assert.Equal(new[] { ("callState", "Join"), ("hiConnectionStateLeft", "Connected"), ("hiBatteryLevelLeft", "Low") },
            host.Adapter.SentMessages.Select(m => (m.Key, m.Value)));
        Assert.Contains(("VideoCallStrategy", (object)"LiveSwitch"), host.Tracked);

        host.Adapter.ReceiveMessage("callState", "Leave");
        strategy.ToggleAudioMute();
        await battery.SetBatteryPercentage(ReceiverSide.Left, 80);
        callService.LeaveCall();

        Assert.Equal(("s1", "callState", "Leave"), (received.Single().SessionId, received.Single().Key, received.Single().Value));
        Assert.Equal(new[] { ("audioMuted", "True"), ("hiBatteryLevelLeft", "Normal"), ("callState", "Leave") },
            host.Adapter.SentMessages.Skip(3).Select(m => (m.Key, m.Value)));
        Assert.False(host.Adapter.IsJoined);
        Assert.False(callService.IsCallInProgress);
    }

    [Theory]
    [InlineData(HttpStatusCode.Unauthorized, PreparationStatus.Success)]
    [InlineData(HttpStatusCode.OK, PreparationStatus.Failed)]
    public async Task Join_FailsWhenTheTokenIsRefusedOrTheCallViewIsNotReady(HttpStatusCode tokenStatus, PreparationStatus viewStatus)
    {
        using var host = new VideoCallHost { TokenStatus = tokenStatus };
        var callService = host.Container.Resolve<IAVCallService>();
        await callService.StartPrepareCall(PortalVideoCall);
        var strategy = host.Container.Resolve<IVideoCallContext>().VideoCallStrategy;
        var states = new List<CallConnectionState>();
        strategy.ConnectionStateChanged += (_, state) => states.Add(state);

        strategy.SetUIPreparationStatus(viewStatus);
        await strategy.JoinCallAsync(new CallArgs());

        Assert.Equal(CallConnectionState.Failed, states.Last());
        Assert.False(host.Adapter.IsJoined);
        Assert.False(callService.IsCallInProgress);
    }

    [Theory]
    [InlineData("1.5", typeof(InvalidOperationException))]
    [InlineData("2.5.1", typeof(ArgumentException))]
    public async Task ConnexxCall_NeedsAMajorMinorVersionAtLeastTheLiveSwitchOne(string connexxVersion, Type expected)
    {
        using var host = new VideoCallHost();
        var callService = host.Container.Resolve<IAVCallService>();

        var payload = $"{{\"sessionId\":\"s2\",\"origin\":1,\"callType\":2,\"connexxVersion\":\"{connexxVersion}\"}}";
        await Assert.ThrowsAsync(expected, () => callService.StartPrepareCall(payload));

        await callService.StartPrepareCall(payload.Replace(connexxVersion, "2.10"));
        Assert.Equal(VideoCallStrategies.LiveSwitch, host.Container.Resolve<IVideoCallContext>().VideoCallStrategy.CurrentStrategy);
    }

    [Fact]
    public async Task Permissions_StopAtTheFirstDenial_AndOfferTheSettingsWhenAskingAgainIsBlocked()
    {
        using var host = new VideoCallHost();
        var permissions = host.Container.Resolve<IVideoCallPermissionService>();
        var closed = new List<CallConnectionState>();

        Assert.True(await permissions.RequestPermissionsAsync(CallType.Audio, DevicePlatform.Android, closed.Add));

        host.Permissions[PermissionType.Camera] = new Permission(PermissionType.Camera, PermissionStatus.Denied, doNotAskAgain: true);
        host.Permissions[PermissionType.PhoneState] = new Permission(PermissionType.PhoneState, PermissionStatus.Denied);
        Assert.False(await permissions.RequestPermissionsAsync(CallType.Video, DevicePlatform.Android, closed.Add));
        Assert.Equal(new[] { LocalizationKey.SetupSelection_Camera_Title }, host.Dialogs);
        Assert.Empty(closed);
        host.DialogAccept();
        Assert.Equal(CallConnectionState.Closed, Assert.Single(closed));
        Assert.Equal(1, host.SettingsOpened);

        Assert.False(await permissions.RequestPermissionsAsync(CallType.Audio, DevicePlatform.Android, closed.Add));
        Assert.Equal(2, closed.Count);
        Assert.Single(host.Dialogs);
        Assert.Contains(("DeclinedPermission", (object)"PhoneState"), host.Tracked);

        Assert.False(await permissions.RequestPermissionsAsync(CallType.None, DevicePlatform.Android, closed.Add));
        Assert.Equal(3, closed.Count);
    }
}
