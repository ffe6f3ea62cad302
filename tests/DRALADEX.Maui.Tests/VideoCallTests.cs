using System.Text.Json.Nodes;
using Android.Content;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Droid.Views;
using Component.AudioVideoCall.Maui.Views;
using Component.AudioVideoCall.Services.LiveSwitch;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Permission.Abstractions;
using Component.Permission.Maui.Android.Bluetooth;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Models;
using DRALADEX.Maui.Services.PushNotification;
using FM.LiveSwitch;
using Firebase.Messaging;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using RENBEVIA.Foundation.Locator.Basic;
using VideoCall.Ui.ViewModels;
using VideoCall.Ui.Views;
using NotificationManager = Android.App.NotificationManager;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The professional's call reaching the started app: the VoIP push shown as the call's notification,
/// whose tap opens the call screen that joins the call; the call's permissions, which the app asks for
/// in turn before the call starts.
/// </summary>
[Collection(nameof(StartedApp))]
public class VideoCallTests(StartedApp app)
{
    [Fact]
    public async Task PortalCallsTap_OpensTheCallScreen_WhichJoinsTheCallAndLeavesItOnBack_OrClosesWithoutTheCamera()
    {
        await TelecareConnection.ConnectAsync(app);
        var adapter = (LiveSwitchAdapter)BasicLocator.CurrentBasic.Resolve<ILiveSwitchAdapter>();
        var callService = BasicLocator.CurrentBasic.Resolve<IAVCallService>();
        await WithCallPermissionsAsync(async permissions =>
        {
            permissions.SetUserAnswer<Permissions.Microphone>(PermissionStatus.Granted);
            await TapIncomingCallAsync();
            await StartedApp.WaitAsync(() => Task.FromResult(!VideoCallActivity.IsRunning));
            Assert.False(adapter.IsJoined);
            await app.WaitForPageAsync<Views.Home.HomePage>();

            permissions.SetUserAnswer<Permissions.Camera>(PermissionStatus.Granted);
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Granted);
            permissions.SetUserAnswer<Permissions.Phone>(PermissionStatus.Granted);
            var session = await TapIncomingCallAsync();
            var page = await app.WaitForPageAsync<IceLinkVideoCallPage>();
            await StartedApp.WaitAsync(() => Task.FromResult(adapter.IsJoined));
            var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
            var tokenRequest = Assert.Single(store["VideoCalls"].AsArray().Single(call => (string)call["SessionId"] == session)["TokenRequests"].AsArray());
            Assert.Equal(((string)tokenRequest["RegisterToken"], session), (adapter.Token, callService.SessionId));

            await app.Platform.MainThread.InvokeOnMainThreadAsync(page.SendBackButtonPressed);
            Assert.False(adapter.IsJoined || callService.IsCallInProgress || VideoCallActivity.IsRunning);
            await app.WaitForPageAsync<Views.Home.HomePage>();
        });
    }

    [Fact]
    public async Task DebugMenusVideoCall_GetsTheTypedSessionsConfiguration_AndConnectJoinsItsCall_WhileAnUnknownSessionFails()
    {
        await TelecareConnection.ConnectAsync(app);
        var adapter = (LiveSwitchAdapter)BasicLocator.CurrentBasic.Resolve<ILiveSwitchAdapter>();
        var call = await BackendAdmin.PostAsync<JsonObject>("/admin/videocall/calls", new { CallType = 1, CallerName = "Maren Holt" });
        await app.Platform.NavigateAsync(DRALADEX.Navigation.Contracts.DraladexViewPaths.DebugPage);
        var debugMenu = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debugMenu.SelectedOption = debugMenu.Options.Single(item => item.Title == "Video Call"));
        var debugPage = await app.WaitForPageAsync<VideoCallDebugPage>();
        var viewModel = (VideoCallDebugViewModel)debugPage.BindingContext;
        await WithCallPermissionsAsync(async permissions =>
        {
            permissions.SetUserAnswer<Permissions.Microphone>(PermissionStatus.Granted);
            permissions.SetUserAnswer<Permissions.Camera>(PermissionStatus.Granted);
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Granted);
            permissions.SetUserAnswer<Permissions.Phone>(PermissionStatus.Granted);

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debugPage.GetVisualTreeDescendants().OfType<Entry>().Single().Text = (string)call["sessionId"]);
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => ((Component.Contracts.Commands.IAsyncCommand)viewModel.GetCommand).ExecuteAsync(null));
            Assert.Contains("GatewayUrl : http://127.0.0.1:5080/liveswitch", viewModel.GetVideoCallConfigurationsText);
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => viewModel.ConnectCommand.Execute(null));
            var callPage = await app.WaitForPageAsync<IceLinkVideoCallPage>();
            await StartedApp.WaitAsync(() => Task.FromResult(adapter.IsJoined && viewModel.VideoCallOngoingFlag));
            Assert.True(debugPage.GetVisualTreeDescendants().OfType<Switch>().Single(flag => flag.AutomationId == "TA-VideoCallOngoingFlagSwitch").IsToggled);
            await app.Platform.MainThread.InvokeOnMainThreadAsync(callPage.SendBackButtonPressed);
            await app.WaitForPageAsync<VideoCallDebugPage>();

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => viewModel.EntryText = "unknown-session");
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => viewModel.ConnectCommand.Execute(null));
            callPage = await app.WaitForPageAsync<IceLinkVideoCallPage>();
            await StartedApp.WaitAsync(() => Task.FromResult(viewModel.GetVideoCallConfigurationsText == "unknown-session: Failed"));
            Assert.False(adapter.IsJoined || viewModel.VideoCallOngoingFlag);
            await app.Platform.MainThread.InvokeOnMainThreadAsync(callPage.SendBackButtonPressed);
            await app.WaitForPageAsync<VideoCallDebugPage>();
        });
        await TelecareConnection.BackHomeAsync(app);
    }

    [Fact]
    public async Task CallPermissions_AreAskedForInTurn_AndTheUsersRefusalClosesTheCall()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var callPermissions = BasicLocator.CurrentBasic.Resolve<IVideoCallPermissionService>();
        var closed = new List<CallConnectionState>();
        await WithCallPermissionsAsync(async permissions =>
        {
            permissions.SetUserAnswer<Permissions.Microphone>(PermissionStatus.Granted);
            permissions.SetUserAnswer<Permissions.Camera>(PermissionStatus.Granted);
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Granted);

            Assert.False(await callPermissions.RequestPermissionsAsync(CallType.Video, DevicePlatform.Android, closed.Add));
            Assert.Equal([CallConnectionState.Closed], closed);

            permissions.SetUserAnswer<Permissions.Phone>(PermissionStatus.Granted);
            Assert.True(await callPermissions.RequestPermissionsAsync(CallType.Video, DevicePlatform.Android, closed.Add));
            Assert.Single(closed);
        });
    }

    /// <summary>
    /// Runs the steps with the host's call permissions, whose answers the steps set, and puts the permissions back after.
    /// </summary>
    private static async Task WithCallPermissionsAsync(Func<HostPermissions, Task> steps)
    {
        var permissions = (HostPermissions)BasicLocator.CurrentBasic.Resolve<IPermissions>();
        var before = (await permissions.CheckStatusAsync<Permissions.Microphone>(), await permissions.CheckStatusAsync<Permissions.Camera>(),
            await permissions.CheckStatusAsync<BluetoothPermission>(), await permissions.CheckStatusAsync<Permissions.Phone>());
        try
        {
            await steps(permissions);
        }
        finally
        {
            permissions.SetUserAnswer<Permissions.Microphone>(PermissionStatus.Denied);
            permissions.SetUserAnswer<Permissions.Camera>(PermissionStatus.Denied);
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Denied);
            permissions.SetUserAnswer<Permissions.Phone>(PermissionStatus.Denied);
            permissions.SetStatus<Permissions.Microphone>(before.Item1);
            permissions.SetStatus<Permissions.Camera>(before.Item2);
            permissions.SetStatus<BluetoothPermission>(before.Item3);
            permissions.SetStatus<Permissions.Phone>(before.Item4);
        }
    }

    /// <summary>
    /// The portal starts a video call for Maren Holt; its answer reaches the app as the VoIP push, whose
    /// notification, showing her name and the kind of call, is tapped and opens the call screen. Returns the call's session.
    /// </summary>
    private async Task<string> TapIncomingCallAsync()
    {
        var call = await BackendAdmin.PostAsync<JsonObject>("/admin/videocall/calls", new { CallType = 1, CallerName = "Maren Holt" });
        new PushNotificationMessagingService().DeliverMessage(new RemoteMessage(new Dictionary<string, string>
        {
            [NotificationPayload.PushNotificationTypeKey] = "Voip",
            [NotificationPayload.PayloadKey] = call.ToJsonString(),
        }));
        var notifications = (NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService);

        var notification = notifications.ActiveNotifications.Values.Single(shown => shown.ContentTitle == "Maren Holt");
        Assert.Equal("Video", notification.ContentText);

        await app.Platform.TapAsync(notification);

        Assert.True(VideoCallActivity.IsRunning);
        return (string)call["sessionId"];
    }
}
