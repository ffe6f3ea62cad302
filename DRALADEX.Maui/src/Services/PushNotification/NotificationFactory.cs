/*
 * Maps a push type to the notifier that draws its system notification, resolving each notifier
 * from the service locator at call time. Chat and lessons share TextNotifier, which is built by a
 * registered factory delegate that receives the push type. Any type outside the five handled here
 * throws NotSupportedException.
 */
using VideoCall.Core.Models;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Services.PushNotification;

internal class NotificationFactory
{
    internal INotifier CreateNotifier(PushNotificationType pushNotificationType)
    {
        switch (pushNotificationType)
        {
            case PushNotificationType.Voip:
                return BasicLocator.CurrentBasic.Resolve<VoipNotifier>();
            case PushNotificationType.RemoteFitting:
                return BasicLocator.CurrentBasic.Resolve<FittingNotifier>();
            case PushNotificationType.ChatMessage:
            case PushNotificationType.Lessons:
                var notifierFactory = BasicLocator.CurrentBasic.Resolve<Func<PushNotificationType, TextNotifier>>();
                return notifierFactory(pushNotificationType);
            case PushNotificationType.AsyncRemoteFitting:
                return BasicLocator.CurrentBasic.Resolve<AsyncRemoteFittingNotifier>();
            default:
                throw new NotSupportedException($"Notifier for push notification of type = {pushNotificationType} is not supported");
        }
    }
}
