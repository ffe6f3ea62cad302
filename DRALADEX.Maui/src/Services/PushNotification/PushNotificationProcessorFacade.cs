/*
 * Gives the push processors two services. The first posts a system notification, using a notifier
 * looked up on each call from NotificationFactory for the given type. The second passes the type
 * and payload to PushNotificationHandler as a new arrival and not as a notification response.
 */
using DRALADEX.Core;
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification;

internal class PushNotificationProcessorFacade
{
    private readonly PushNotificationHandler _pushNotificationHandler;
    private readonly NotificationFactory _notificationFactory;

    public PushNotificationProcessorFacade(PushNotificationHandler pushNotificationHandler, NotificationFactory notificationFactory)
    {
        _pushNotificationHandler = pushNotificationHandler;
        _notificationFactory = notificationFactory;
    }

    internal void ShowNotification(PushNotificationType pushNotificationType, string payload)
    {
        var notifier = _notificationFactory.CreateNotifier(pushNotificationType);
        notifier.ShowNotification(payload);
    }

    internal void SendTypeAndPayloadToPushNotificationHandler(PushNotificationType pushNotificationType, string payload)
    {
        _pushNotificationHandler.HandleRemotePush(pushNotificationType, payload);
    }
}
