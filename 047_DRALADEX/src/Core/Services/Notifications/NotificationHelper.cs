namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// NotificationHelper of the app.
/// </summary>
public class NotificationHelper : INotificationHelper
{
}
