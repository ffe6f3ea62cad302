// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// How much of a notification the lock screen shows.
    /// </summary>
    public enum NotificationVisibility
    {
        Private = 0
    }
}
