// Stand-in for Google Play Services Location (Xamarin.GooglePlayServices.Location), which exists only in Android builds.
using Android.Gms.Common.Apis;

namespace Android.Gms.Location
{
    /// <summary>
    /// The entry points of the location APIs.
    /// </summary>
    public static class LocationServices
    {
        /// <summary>
        /// The location API a client is built for.
        /// </summary>
        public static Api API { get; } = new("LocationServices.API");

        /// <summary>
        /// The location settings API of the device.
        /// </summary>
        public static ISettingsApi SettingsApi { get; } = new DeviceLocationSettings();
    }
}
