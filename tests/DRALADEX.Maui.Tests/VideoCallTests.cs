using Android.Content;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.LiveSwitch;
using Component.AudioVideoCall.Services.VideoCall;
using DRALADEX.Core.Models;
using DRALADEX.Maui.Services.PushNotification;
using Firebase.Messaging;
using Newtonsoft.Json;
using RENBEVIA.Foundation.Locator.Basic;
using NotificationManager = Android.App.NotificationManager;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The professional's call reaching the started app: the VoIP push shown as the call's notification,
/// whose payload the app's call service prepares the call from.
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
}
