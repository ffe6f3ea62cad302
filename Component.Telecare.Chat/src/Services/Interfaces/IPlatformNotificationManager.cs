namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The app's notifications on the phone; the app implements it per platform.
/// </summary>
public interface IPlatformNotificationManager
{
    void ClearBadgeCount();

    void ClearAllAppNotifications();
}
