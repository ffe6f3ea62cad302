// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Util
{
    /// <summary>
    /// The display's size and density.
    /// </summary>
    public class DisplayMetrics
    {
        /// <summary>
        /// Device pixels per density-independent pixel, as the host sets it.
        /// </summary>
        public float Density { get; set; } = 1;
    }
}
