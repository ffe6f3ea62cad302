// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Media
{
    /// <summary>
    /// The system's sounds.
    /// </summary>
    public class RingtoneManager : Java.Lang.Object
    {
        /// <summary>
        /// The address of the system's default sound of the given kind, or null for a kind without one.
        /// </summary>
        public static Net.Uri GetDefaultUri(RingtoneType type) => type switch
        {
            RingtoneType.Notification => Net.Uri.Parse("content://settings/system/notification_sound"),
            _ => null,
        };
    }
}
