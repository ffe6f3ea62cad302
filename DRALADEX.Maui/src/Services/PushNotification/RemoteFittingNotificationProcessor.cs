using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification;

/// <summary>
/// A remote fitting request of the professional: shown as the fitting notification and handed to the push handler.
/// </summary>
internal class RemoteFittingNotificationProcessor : IPushNotificationProcessor
{
    private readonly PushNotificationProcessorFacade _pushNotificationProcessorFacade;

    internal RemoteFittingNotificationProcessor(PushNotificationProcessorFacade pushNotificationProcessorFacade)
    {
        _pushNotificationProcessorFacade = pushNotificationProcessorFacade;
    }

    public void ProcessReceivedPushNotification(string payload, bool showNotification)
    {
        if (showNotification)
        {
            _pushNotificationProcessorFacade.ShowNotification(PushNotificationType.RemoteFitting, payload);
        }

        _pushNotificationProcessorFacade.SendTypeAndPayloadToPushNotificationHandler(PushNotificationType.RemoteFitting, payload);
    }
}
