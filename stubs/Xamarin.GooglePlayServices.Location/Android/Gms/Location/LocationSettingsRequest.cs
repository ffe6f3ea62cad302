// Stand-in for Google Play Services Location (Xamarin.GooglePlayServices.Location), which exists only in Android builds.
namespace Android.Gms.Location
{
    /// <summary>
    /// The location requests whose settings are checked.
    /// </summary>
    public class LocationSettingsRequest : Java.Lang.Object
    {
        private LocationSettingsRequest(IReadOnlyList<LocationRequest> locationRequests)
        {
            LocationRequests = locationRequests;
        }

        /// <summary>
        /// The requests.
        /// </summary>
        public IReadOnlyList<LocationRequest> LocationRequests { get; }

        /// <summary>
        /// Builds a settings request.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private readonly List<LocationRequest> _locationRequests = new();

            /// <summary>
            /// Adds a location request.
            /// </summary>
            public Builder AddLocationRequest(LocationRequest request)
            {
                _locationRequests.Add(request);
                return this;
            }

            /// <summary>
            /// The settings request.
            /// </summary>
            public LocationSettingsRequest Build() => new(_locationRequests.ToList());
        }
    }
}
