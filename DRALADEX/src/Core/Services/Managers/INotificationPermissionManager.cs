namespace DRALADEX.Core.Services.Managers;

/// <summary>
/// Asks the user to allow notifications.
/// </summary>
public interface INotificationPermissionManager
{
    /// <summary>
    /// Requests the notification permission.
    /// </summary>
    Task RequestNotificationPermission();
}
