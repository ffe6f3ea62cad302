// Stand-in for Google Play Services Base (Xamarin.GooglePlayServices.Base, with its Basement), which exists only in Android builds.
namespace Android.Gms.Common
{
    /// <summary>
    /// Result codes of a Play Services check.
    /// </summary>
    public class ConnectionResult : Java.Lang.Object
    {
        /// <summary>
        /// Play Services are available.
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// Play Services are not installed on the device.
        /// </summary>
        public const int ServiceMissing = 1;
    }
}
