// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// How intrusively a notification channel's notifications are shown.
    /// </summary>
    public enum NotificationImportance
    {
        High = 4
    }
}
