// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using System.Globalization;

namespace Android.OS
{
    /// <summary>
    /// The device's build.
    /// </summary>
    public static class Build
    {
        /// <summary>
        /// The maker of the device the host stands in for; settable by the host.
        /// </summary>
        public static string Manufacturer { get; set; } = "Google";

        /// <summary>
        /// The model of the device the host stands in for; settable by the host.
        /// </summary>
        public static string Model { get; set; } = "Pixel 6";

        /// <summary>
        /// The device's Android version.
        /// </summary>
        public static class VERSION
        {
            /// <summary>
            /// The API level of the device the host stands in for; settable by the host.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.S;

            /// <summary>
            /// The API level as text.
            /// </summary>
            public static string Sdk => ((int)SdkInt).ToString(CultureInfo.InvariantCulture);

            /// <summary>
            /// The user-visible Android version of the device the host stands in for; settable by the host.
            /// </summary>
            public static string Release { get; set; } = "12";
        }
    }
}
