using VideoCall.Core.Models;

namespace DRALADEX.Core.Models;

/// <summary>
/// A push notification the app received or the user tapped.
/// </summary>
public class PushNotificationData(PushNotificationType type, string payload, bool isPushNotificationResponse)
{
    /// <summary>
    /// The kind of push.
    /// </summary>
    public PushNotificationType Type { get; } = type;

    /// <summary>
    /// The push's payload as sent.
    /// </summary>
    public string Payload { get; } = payload;

    /// <summary>
    /// Whether the user tapped the notification.
    /// </summary>
    public bool IsPushNotificationResponse { get; } = isPushNotificationResponse;
}
