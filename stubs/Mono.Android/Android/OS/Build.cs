// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.OS
{
    /// <summary>
    /// The device's build.
    /// </summary>
    public static class Build
    {
        /// <summary>
        /// The device's Android version.
        /// </summary>
        public static class VERSION
        {
            /// <summary>
            /// The API level of the device the host stands in for; settable by the host.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.S;
        }
    }
}
