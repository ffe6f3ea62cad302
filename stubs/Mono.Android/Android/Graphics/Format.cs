// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics
{
    /// <summary>
    /// Pixel formats of a bitmap's memory.
    /// </summary>
    public enum Format
    {
        /// <summary>
        /// Four bytes per pixel: red, green, blue, alpha.
        /// </summary>
        Rgba8888 = 1
    }
}
