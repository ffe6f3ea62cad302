/*
 * Handles an incoming async remote-fitting push. When showNotification is true, it first posts a
 * system notification through the shared facade. It then always passes the same type and payload
 * to the push handler as a new arrival, so the handler's processing runs whether or not anything
 * is shown.
 */
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification
{
    internal class AsyncRemoteFittingNotificationProcessor : IPushNotificationProcessor
    {
        private readonly PushNotificationProcessorFacade _pushNotificationProcessorFacade;

        internal AsyncRemoteFittingNotificationProcessor(PushNotificationProcessorFacade pushNotificationProcessorFacade)
        {
            _pushNotificationProcessorFacade = pushNotificationProcessorFacade;
        }

        public void ProcessReceivedPushNotification(string payload, bool showNotification)
        {
            if (showNotification)
            {
                _pushNotificationProcessorFacade.ShowNotification(PushNotificationType.AsyncRemoteFitting, payload);
            }
            _pushNotificationProcessorFacade.SendTypeAndPayloadToPushNotificationHandler(PushNotificationType.AsyncRemoteFitting, payload);
        }
    }
}
