// Stand-in for Google Play Services Base (Xamarin.GooglePlayServices.Base, with its Basement), which exists only in Android builds.
namespace Android.Gms.Common.Apis
{
    /// <summary>
    /// A Play Services API that a client can be built for.
    /// </summary>
    public class Api : Java.Lang.Object
    {
        /// <summary>
        /// Creates the API with its name.
        /// </summary>
        public Api(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The API's name.
        /// </summary>
        public string Name { get; }
    }
}
