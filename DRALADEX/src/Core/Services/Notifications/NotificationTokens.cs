namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// The tokens that address this device for push notifications, as the platform's push service
/// issued them.
/// </summary>
public class NotificationTokens : INotificationTokens, IPushNotificationTokenProvider
{
    /// <inheritdoc />
    public string DeviceToken { get; set; }
}
