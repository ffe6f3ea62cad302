// Stand-in for Google Play Services Location (Xamarin.GooglePlayServices.Location), which exists only in Android builds.
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;

namespace Android.Gms.Location
{
    /// <summary>
    /// The location settings of the device the host stands in for: location is on unless the host switches it off.
    /// </summary>
    public class DeviceLocationSettings : ISettingsApi
    {
        /// <summary>
        /// The system screen that lets the user switch location on.
        /// </summary>
        public const string LocationSourceSettingsAction = "android.settings.LOCATION_SOURCE_SETTINGS";

        /// <summary>
        /// Whether the device's location service is on; settable by the host.
        /// </summary>
        public bool IsLocationOn { get; set; } = true;

        /// <summary>
        /// Success when location is on, else ResolutionRequired with the system screen that switches it on.
        /// </summary>
        public Task<LocationSettingsResult> CheckLocationSettingsAsync(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest)
        {
            if (!client.IsConnected || !client.HasApi(LocationServices.API))
            {
                throw new InvalidOperationException("GoogleApiClient is not connected to the location API.");
            }

            if (IsLocationOn || locationSettingsRequest.LocationRequests.Count == 0)
            {
                return Task.FromResult(new LocationSettingsResult(new Statuses(CommonStatusCodes.Success)));
            }

            var resolution = PendingIntent.GetActivity(client.Context, 0, new Intent(LocationSourceSettingsAction), PendingIntentFlags.Immutable);
            return Task.FromResult(new LocationSettingsResult(new Statuses(CommonStatusCodes.ResolutionRequired, "Location is off.", resolution)));
        }
    }
}
