// Stand-in for Google Play Services Location (Xamarin.GooglePlayServices.Location), which exists only in Android builds.
using Android.Gms.Common.Apis;

namespace Android.Gms.Location
{
    /// <summary>
    /// Checks the device's location settings against what the app needs.
    /// </summary>
    public interface ISettingsApi
    {
        /// <summary>
        /// Whether the device's settings fit the request, or what the user has to switch on.
        /// </summary>
        Task<LocationSettingsResult> CheckLocationSettingsAsync(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest);
    }
}
