/*
 * Handles a chat-message push. When showNotification is true, it posts a system notification
 * through the facade. It then always forwards the type and payload to the push handler, which on
 * arrival calls HandleChatMessageReceived on the push service.
 */
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification;

internal class ChatNotificationProcessor : IPushNotificationProcessor
{
    private readonly PushNotificationProcessorFacade _pushNotificationProcessorFacade;

    internal ChatNotificationProcessor(PushNotificationProcessorFacade pushNotificationProcessorFacade)
    {
        _pushNotificationProcessorFacade = pushNotificationProcessorFacade;
    }

    public void ProcessReceivedPushNotification(string payload, bool showNotification)
    {
        if (showNotification)
        {
            _pushNotificationProcessorFacade.ShowNotification(PushNotificationType.ChatMessage, payload);
        }

        _pushNotificationProcessorFacade.SendTypeAndPayloadToPushNotificationHandler(PushNotificationType.ChatMessage, payload);
    }
}
