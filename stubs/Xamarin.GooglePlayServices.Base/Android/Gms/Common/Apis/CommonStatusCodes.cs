// Stand-in for Google Play Services Base (Xamarin.GooglePlayServices.Base, with its Basement), which exists only in Android builds.
namespace Android.Gms.Common.Apis
{
    /// <summary>
    /// Status codes of Play Services calls.
    /// </summary>
    public class CommonStatusCodes : Java.Lang.Object
    {
        /// <summary>
        /// The call succeeded.
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// The call needs the user to resolve something first (e.g. switch a setting on).
        /// </summary>
        public const int ResolutionRequired = 6;
    }
}
