namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// NotificationTokens of the app.
/// </summary>
public class NotificationTokens : IPushNotificationTokenProvider
{
}
