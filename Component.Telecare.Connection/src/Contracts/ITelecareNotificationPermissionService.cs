namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: asks for the notification permission.
/// </summary>
public interface ITelecareNotificationPermissionService
{
    Task RequestNotificationPermission();
}
