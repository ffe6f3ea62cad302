// Stand-in for Google Play Services Location (Xamarin.GooglePlayServices.Location), which exists only in Android builds.
using Android.Gms.Common.Apis;

namespace Android.Gms.Location
{
    /// <summary>
    /// The answer to a location settings check.
    /// </summary>
    public class LocationSettingsResult : Java.Lang.Object
    {
        /// <summary>
        /// Creates the answer with the given status.
        /// </summary>
        public LocationSettingsResult(Statuses status)
        {
            Status = status;
        }

        /// <summary>
        /// Success when the settings fit, ResolutionRequired when the user has to switch something on.
        /// </summary>
        public Statuses Status { get; }
    }
}
