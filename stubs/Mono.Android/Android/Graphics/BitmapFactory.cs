// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics
{
    /// <summary>
    /// Decodes images into bitmaps; the decoder is Android's graphics library, which this machine does not have.
    /// </summary>
    public static class BitmapFactory
    {
        /// <summary>
        /// The image in the stream as a bitmap.
        /// </summary>
        public static Bitmap DecodeStream(Stream stream) => throw NoGraphics();

        internal static PlatformNotSupportedException NoGraphics() =>
            new("Bitmaps are decoded by Android's graphics library, which exists only on an Android device.");
    }
}
