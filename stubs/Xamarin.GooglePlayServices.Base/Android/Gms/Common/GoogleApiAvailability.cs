// Stand-in for Google Play Services Base (Xamarin.GooglePlayServices.Base, with its Basement), which exists only in Android builds.
using Android.Content;

namespace Android.Gms.Common
{
    /// <summary>
    /// Tells whether Google Play Services can be used on the device.
    /// </summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        private GoogleApiAvailability()
        {
        }

        /// <summary>
        /// The one instance.
        /// </summary>
        public static GoogleApiAvailability Instance { get; } = new();

        /// <summary>
        /// The Play Services state of the device the host stands in for, as a ConnectionResult code; Success unless
        /// the host sets another.
        /// </summary>
        public int DeviceStatus { get; set; } = ConnectionResult.Success;

        /// <summary>
        /// The Play Services state of the device, as a ConnectionResult code.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => DeviceStatus;
    }
}
