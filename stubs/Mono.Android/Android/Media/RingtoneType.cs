// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Media
{
    /// <summary>
    /// Kinds of system sound.
    /// </summary>
    public enum RingtoneType
    {
        Notification = 2
    }
}
