// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// A notification's priority on devices without channels.
    /// </summary>
    public enum NotificationPriority
    {
        High = 1
    }
}
