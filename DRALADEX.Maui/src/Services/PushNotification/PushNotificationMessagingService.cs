using DRALADEX.Core.Models;
using DRALADEX.Core.Services.Notifications;
using Firebase.Messaging;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification;

/// <summary>
/// The app's receiver of push messages: hands each message to the processor of its type, which
/// shows it and informs the app, and keeps the device token the messaging service issues.
/// </summary>
public class PushNotificationMessagingService : FirebaseMessagingService
{
    /// <summary>
    /// Processes the message's payload as the push type it names.
    /// </summary>
    public override void OnMessageReceived(RemoteMessage message)
    {
        message.Data.TryGetValue(NotificationPayload.PushNotificationTypeKey, out var type);
        message.Data.TryGetValue(NotificationPayload.PayloadKey, out var payload);
        if (!Enum.TryParse(type, out PushNotificationType pushNotificationType))
        {
            Log.Message($"Push message of unknown type {type} dropped");
            return;
        }

        BasicLocator.CurrentBasic.Resolve<PushNotificationProcessorFactory>()
            .CreatePushProcessor(pushNotificationType)
            .ProcessReceivedPushNotification(payload, true);
    }

    /// <summary>
    /// Keeps the token that addresses this device.
    /// </summary>
    public override void OnNewToken(string token)
    {
        BasicLocator.CurrentBasic.Resolve<NotificationTokens>().DeviceToken = token;
    }
}
