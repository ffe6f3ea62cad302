// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using System.Globalization;
using Android.Content;

namespace Android.Text.Format
{
    /// <summary>
    /// The user's date and time formats.
    /// </summary>
    public class DateFormat : Java.Lang.Object
    {
        /// <summary>
        /// Whether times show as 24-hour, as the current culture's time format does.
        /// </summary>
        public static bool Is24HourFormat(Context context) =>
            CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains('H');
    }
}
