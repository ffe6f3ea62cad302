// Stand-in for Google Play Services Location (Xamarin.GooglePlayServices.Location), which exists only in Android builds.
namespace Android.Gms.Location
{
    /// <summary>
    /// What the app asks of the location service.
    /// </summary>
    public class LocationRequest : Java.Lang.Object
    {
        /// <summary>
        /// The most precise locations.
        /// </summary>
        public const int PriorityHighAccuracy = 100;

        private LocationRequest()
        {
        }

        /// <summary>
        /// The requested accuracy.
        /// </summary>
        public int Priority { get; private set; }

        /// <summary>
        /// A new request.
        /// </summary>
        public static LocationRequest Create() => new();

        /// <summary>
        /// Sets the requested accuracy.
        /// </summary>
        public LocationRequest SetPriority(int priority)
        {
            Priority = priority;
            return this;
        }
    }
}
