using Android.Content;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.LiveSwitch;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Permission.Abstractions;
using Component.Permission.Maui.Android.Bluetooth;
using DRALADEX.Core.Models;
using DRALADEX.Maui.Services.PushNotification;
using Firebase.Messaging;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Newtonsoft.Json;
using RENBEVIA.Foundation.Locator.Basic;
using NotificationManager = Android.App.NotificationManager;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The professional's call reaching the started app: the VoIP push shown as the call's notification,
/// whose payload the app's call service prepares the call from; the call's permissions, which the app
/// asks for in turn before the call starts.
/// </summary>
[Collection(nameof(StartedApp))]
public class VideoCallTests(StartedApp app)
{
    [Fact]
    public async Task IncomingCallPush_ShowsTheCall_AndItsPayloadPreparesTheCall()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var payload = JsonConvert.SerializeObject(new { requestId = "r-1", sessionId = "s-1", origin = 2, correlationContext = "call=s-1", callType = 1, callerName = "Dr. Berg" });

        new PushNotificationMessagingService().DeliverMessage(new RemoteMessage(new Dictionary<string, string>
        {
            [NotificationPayload.PushNotificationTypeKey] = "Voip",
            [NotificationPayload.PayloadKey] = payload,
        }));

        var notifications = (NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService);
        var call = notifications.ActiveNotifications.Values.Single(shown => shown.ContentTitle == "Dr. Berg");
        Assert.Equal("1", call.ContentText);
        var tapped = call.ContentIntent.Intent.GetStringExtra(NotificationPayload.PayloadKey);
        Assert.Equal(payload, tapped);

        var callService = BasicLocator.CurrentBasic.Resolve<IAVCallService>();
        await callService.StartPrepareCall(tapped);
        Assert.Equal((CallOrigin.Portal, CallType.Video, "s-1"), (callService.CallOrigin, callService.CallType, callService.SessionId));
        Assert.IsType<LiveSwitchStrategy>(BasicLocator.CurrentBasic.Resolve<IVideoCallContext>().VideoCallStrategy);
        Assert.False(callService.IsCallInProgress);
    }

    [Fact]
    public async Task CallPermissions_AreAskedForInTurn_AndTheUsersRefusalClosesTheCall()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var permissions = (HostPermissions)BasicLocator.CurrentBasic.Resolve<IPermissions>();
        var before = (await permissions.CheckStatusAsync<Permissions.Microphone>(), await permissions.CheckStatusAsync<Permissions.Camera>(),
            await permissions.CheckStatusAsync<BluetoothPermission>(), await permissions.CheckStatusAsync<Permissions.Phone>());
        var callPermissions = BasicLocator.CurrentBasic.Resolve<IVideoCallPermissionService>();
        var closed = new List<CallConnectionState>();
        try
        {
            permissions.SetUserAnswer<Permissions.Microphone>(PermissionStatus.Granted);
            permissions.SetUserAnswer<Permissions.Camera>(PermissionStatus.Granted);
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Granted);

            Assert.False(await callPermissions.RequestPermissionsAsync(CallType.Video, DevicePlatform.Android, closed.Add));
            Assert.Equal([CallConnectionState.Closed], closed);

            permissions.SetUserAnswer<Permissions.Phone>(PermissionStatus.Granted);
            Assert.True(await callPermissions.RequestPermissionsAsync(CallType.Video, DevicePlatform.Android, closed.Add));
            Assert.Single(closed);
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
}
