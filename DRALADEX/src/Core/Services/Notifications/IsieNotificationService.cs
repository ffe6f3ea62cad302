namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// IsieNotificationService of the app.
/// </summary>
public class IsieNotificationService : IIsieNotificationService
{
}
