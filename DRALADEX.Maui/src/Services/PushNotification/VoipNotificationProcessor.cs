using DRALADEX.Core;
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification;

/// <summary>
/// An incoming call from the professional: shown as a call notification and handed to the push handler.
/// </summary>
internal class VoipNotificationProcessor : IPushNotificationProcessor
{
    private readonly PushNotificationProcessorFacade _pushNotificationProcessorFacade;
    private readonly IInitializationHelper _initializationHelper;

    internal VoipNotificationProcessor(PushNotificationProcessorFacade pushNotificationProcessorFacade, IInitializationHelper initializationHelper)
    {
        _pushNotificationProcessorFacade = pushNotificationProcessorFacade;
        _initializationHelper = initializationHelper;
    }

    public void ProcessReceivedPushNotification(string payload, bool showNotification)
    {
        if (showNotification)
        {
            _pushNotificationProcessorFacade.ShowNotification(PushNotificationType.Voip, payload);
        }

        _pushNotificationProcessorFacade.SendTypeAndPayloadToPushNotificationHandler(PushNotificationType.Voip, payload);
    }
}
