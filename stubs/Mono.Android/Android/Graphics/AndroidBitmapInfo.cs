// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics
{
    /// <summary>
    /// Size and pixel format of a bitmap's memory.
    /// </summary>
    public readonly struct AndroidBitmapInfo
    {
        /// <summary>
        /// The pixel format.
        /// </summary>
        public Format Format { get; init; }
    }
}
