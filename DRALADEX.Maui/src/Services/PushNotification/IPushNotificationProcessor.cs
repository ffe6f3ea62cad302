/*
 * Processes a received push payload; the flag controls whether a notification is shown.
 */
namespace DRALADEX.Maui.Services.PushNotification
{
    public interface IPushNotificationProcessor
    {
        void ProcessReceivedPushNotification(string payload, bool showNotification);
    }
}
