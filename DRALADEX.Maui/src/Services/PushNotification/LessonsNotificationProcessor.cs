/*
 * Handles a lessons push. When showNotification is true, it posts a system notification through
 * the facade. It then always forwards the type and payload to the push handler, which on arrival
 * calls HandleLessonRestart on the push service.
 */
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification;

internal class LessonsNotificationProcessor : IPushNotificationProcessor
{
    private readonly PushNotificationProcessorFacade _pushNotificationProcessorFacade;

    internal LessonsNotificationProcessor(PushNotificationProcessorFacade pushNotificationProcessorFacade)
    {
        _pushNotificationProcessorFacade = pushNotificationProcessorFacade;
    }

    public void ProcessReceivedPushNotification(string payload, bool showNotification)
    {
        if (showNotification)
        {
            _pushNotificationProcessorFacade.ShowNotification(PushNotificationType.Lessons, payload);
        }

        _pushNotificationProcessorFacade.SendTypeAndPayloadToPushNotificationHandler(PushNotificationType.Lessons, payload);
    }
}
