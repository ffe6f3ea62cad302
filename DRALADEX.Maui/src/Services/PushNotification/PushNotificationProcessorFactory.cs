/*
 * Creates a new push processor on each request, chosen by push type, and all processors share one
 * facade; only the VoIP processor also receives the initialization helper. The five types accepted
 * here are the same five that NotificationFactory maps to notifiers. Any other value, including
 * Unknown, throws NotSupportedException.
 */
using DRALADEX.Core;
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification;

internal class PushNotificationProcessorFactory
{
    private readonly PushNotificationProcessorFacade _pushNotificationProcessorFacade;
    private readonly IInitializationHelper _initializationHelper;

    public PushNotificationProcessorFactory(PushNotificationProcessorFacade pushNotificationProcessorFacade, IInitializationHelper initializationHelper)
    {
        _pushNotificationProcessorFacade = pushNotificationProcessorFacade;
        _initializationHelper = initializationHelper;
    }

    internal IPushNotificationProcessor CreatePushProcessor(PushNotificationType pushNotificationType)
    {
        switch (pushNotificationType)
        {
            case PushNotificationType.Voip:
                return new VoipNotificationProcessor(_pushNotificationProcessorFacade, _initializationHelper);
            case PushNotificationType.ChatMessage:
                return new ChatNotificationProcessor(_pushNotificationProcessorFacade);
            case PushNotificationType.Lessons:
                return new LessonsNotificationProcessor(_pushNotificationProcessorFacade);
            case PushNotificationType.RemoteFitting:
                return new RemoteFittingNotificationProcessor(_pushNotificationProcessorFacade);
            case PushNotificationType.AsyncRemoteFitting:
                return new AsyncRemoteFittingNotificationProcessor(_pushNotificationProcessorFacade);
            default:
                // Callers must handle this exception or filter out unsupported types before
                // asking; a type parsed as Unknown from an intent, for example, reaches this
                // throw.
                throw new NotSupportedException($"Processor for push notification of type = {pushNotificationType} is not supported");
        }
    }
}
