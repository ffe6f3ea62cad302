using DRALADEX.Core.Models;

namespace DRALADEX.Core.Services.Backend;

/// <summary>
/// Hands received push notifications to the app's features.
/// </summary>
public interface IPushNotificationService
{
    /// <summary>
    /// Raised for every push handed to <see cref="NotifyReceivedPushNotification"/>.
    /// </summary>
    event EventHandler<PushNotificationData> PushNotificationReceived;

    /// <summary>
    /// A lessons push: the lessons start again.
    /// </summary>
    Task HandleLessonRestart();

    /// <summary>
    /// A chat push: the chat fetches its new messages.
    /// </summary>
    Task HandleChatMessageReceived();

    /// <summary>
    /// Any other push: tells whoever listens.
    /// </summary>
    void NotifyReceivedPushNotification(PushNotificationData pushNotificationData);
}
