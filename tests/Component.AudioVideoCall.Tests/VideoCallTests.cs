using System.Text.Json.Nodes;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.LiveSwitch;
using Component.AudioVideoCall.Services.Platform;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Permission.Abstractions;
using Component.HearingAidSimulation.Extensions;
using DRALADEX.Host;
using DRALADEX.Maui.Tests;
using FM.LiveSwitch;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.AudioVideoCall.Tests;

/// <summary>
/// The professional's call in the started app, connected over Telecare: joining it with a register
/// token of the backend stand-in, the hearing aids' state signalled over the channel, and the call's
/// rules for the caller's version and the permissions.
/// </summary>
[Collection(nameof(StartedApp))]
public class VideoCallTests(StartedApp app)
{
    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    /// <summary>
    /// The VoIP push payload of a call: the professional's, started on the backend stand-in, or one of
    /// a session the professional never started.
    /// </summary>
    private async Task<string> CallPayloadAsync(bool startedByTheProfessional = true)
    {
        await TelecareConnection.ConnectAsync(app);
        return startedByTheProfessional
            ? (await BackendAdmin.PostAsync<JsonObject>("/admin/videocall/calls", new { CallType = 1, CallerName = "Dr. Berg" })).ToJsonString()
            : """{"requestId":"r-1","sessionId":"unknown-session","origin":2,"correlationContext":"call=unknown-session","callType":1}""";
    }

    [Fact]
    public async Task IncomingCall_IsJoinedWithARegisterToken_SignalsTheHearingAids_AndIsLeft()
    {
        var battery = (FakeBatteryExtension)Resolve<IBleHearingSystemProvider>().BleHearingSystem.GetExtension<IBatteryExtension>();
        var charge = (await battery.GetBatteryLevelAsync(Side.Left, CancellationToken.None)).Percentage;
        var adapter = (LiveSwitchAdapter)Resolve<ILiveSwitchAdapter>();
        var sent = adapter.SentMessages.Count;
        var callService = Resolve<IAVCallService>();
        var received = new List<MessageReceivedEventArgs>();
        EventHandler<MessageReceivedEventArgs> receive = (_, message) => received.Add(message);
        callService.MessageReceived += receive;
        try
        {
            await battery.SetBatteryPercentage(ReceiverSide.Left, 15);
            var payload = await CallPayloadAsync();
            var session = (string)JsonNode.Parse(payload)["sessionId"];

            await callService.StartPrepareCall(payload);
            var strategy = Resolve<IVideoCallContext>().VideoCallStrategy;
            strategy.SetUIPreparationStatus(PreparationStatus.Success);
            await strategy.JoinCallAsync(new CallArgs());

            Assert.True(callService.IsCallInProgress);
            var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
            var tokenRequest = Assert.Single(store["VideoCalls"].AsArray().Single(call => (string)call["SessionId"] == session)["TokenRequests"].AsArray());
            Assert.Equal($"RTApp_{session}", (string)tokenRequest["DeviceId"]);
            Assert.Equal(new[] { ("callState", "Join"), ("hiConnectionStateLeft", "Connected"), ("hiBatteryLevelLeft", "Low"), ("hiConnectionStateRight", "Connected"), ("hiBatteryLevelRight", "Normal") },
                adapter.SentMessages.Skip(sent).Select(message => (message.Key, message.Value)));

            adapter.ReceiveMessage("callState", "Leave");
            strategy.ToggleAudioMute();
            await battery.SetBatteryPercentage(ReceiverSide.Left, 80);
            callService.LeaveCall();

            Assert.Equal((session, "callState", "Leave"), (received.Single().SessionId, received.Single().Key, received.Single().Value));
            Assert.Equal(new[] { ("audioMuted", "True"), ("hiBatteryLevelLeft", "Normal"), ("callState", "Leave") },
                adapter.SentMessages.Skip(sent + 5).Select(message => (message.Key, message.Value)));
            Assert.False(adapter.IsJoined);
            Assert.False(callService.IsCallInProgress);
        }
        finally
        {
            callService.MessageReceived -= receive;
            await battery.SetBatteryPercentage(ReceiverSide.Left, charge);
        }
    }

    [Theory]
    [InlineData(false, PreparationStatus.Success)]
    [InlineData(true, PreparationStatus.Failed)]
    public async Task Join_FailsWhenNoTokenIsIssuedForTheCall_OrTheCallViewIsNotReady(bool startedByTheProfessional, PreparationStatus viewStatus)
    {
        var adapter = (LiveSwitchAdapter)Resolve<ILiveSwitchAdapter>();
        var callService = Resolve<IAVCallService>();
        await callService.StartPrepareCall(await CallPayloadAsync(startedByTheProfessional));
        var strategy = Resolve<IVideoCallContext>().VideoCallStrategy;
        var states = new List<CallConnectionState>();
        EventHandler<CallConnectionState> change = (_, state) => states.Add(state);
        strategy.ConnectionStateChanged += change;
        try
        {
            strategy.SetUIPreparationStatus(viewStatus);
            await strategy.JoinCallAsync(new CallArgs());
        }
        finally
        {
            strategy.ConnectionStateChanged -= change;
            callService.StopPrepareCall();
        }

        Assert.Equal(CallConnectionState.Failed, states.Last());
        Assert.False(adapter.IsJoined);
        Assert.False(callService.IsCallInProgress);
    }

    [Theory]
    [InlineData("1.5", typeof(InvalidOperationException))]
    [InlineData("2.5.1", typeof(ArgumentException))]
    public async Task ConnexxCall_NeedsAMajorMinorVersionAtLeastTheLiveSwitchOne(string connexxVersion, Type expected)
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var callService = Resolve<IAVCallService>();

        var payload = $"{{\"sessionId\":\"s2\",\"origin\":1,\"callType\":2,\"connexxVersion\":\"{connexxVersion}\"}}";
        await Assert.ThrowsAsync(expected, () => callService.StartPrepareCall(payload));

        await callService.StartPrepareCall(payload.Replace(connexxVersion, "2.10"));
        callService.StopPrepareCall();
        Assert.Equal(VideoCallStrategies.LiveSwitch, Resolve<IVideoCallContext>().VideoCallStrategy.CurrentStrategy);
    }

    [Fact]
    public async Task PermissionDeniedOnIos_OffersTheSettings_AndClosesTheCallOnOk_AndAnUnknownCallTypeIsRefused()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var permissions = (HostPermissions)Resolve<IPermissions>();
        var before = await permissions.CheckStatusAsync<Permissions.Microphone>();
        var callPermissions = Resolve<IVideoCallPermissionService>();
        var closed = new List<CallConnectionState>();
        var title = Resolve<ILocalizationService>().GetLocalizedString(LocalizationKey.SetupSelection_Microphone_Title);
        try
        {
            Assert.False(await callPermissions.RequestPermissionsAsync(CallType.Audio, DevicePlatform.iOS, closed.Add));

            await StartedApp.WaitAsync(() => Task.FromResult(closed.Count == 1));
            Assert.Contains(HostAlerts.Shown, alert => alert.Contains(title));
            var settings = app.Platform.Activity.StartedActivitiesForResult[^1];
            Assert.Equal(("android.settings.APPLICATION_DETAILS_SETTINGS", Resolve<IPlatformPermissionService>().GoToSettingsRequestCode),
                (settings.Intent.Action, settings.RequestCode));

            Assert.False(await callPermissions.RequestPermissionsAsync(CallType.None, DevicePlatform.Android, closed.Add));
            Assert.Equal([CallConnectionState.Closed, CallConnectionState.Closed], closed);
        }
        finally
        {
            permissions.SetStatus<Permissions.Microphone>(before);
        }
    }
}
