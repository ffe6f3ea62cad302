namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// PushNotificationTokenProvider of the app.
/// </summary>
public interface IPushNotificationTokenProvider
{
}
