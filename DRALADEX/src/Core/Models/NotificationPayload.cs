namespace DRALADEX.Core.Models;

/// <summary>
/// The extras a notification's intent carries.
/// </summary>
public static class NotificationPayload
{
    /// <summary>
    /// The push notification's type.
    /// </summary>
    public const string PushNotificationTypeKey = "type";

    /// <summary>
    /// The push notification's payload.
    /// </summary>
    public const string PayloadKey = "payload";
}
