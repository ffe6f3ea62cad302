// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics
{
    /// <summary>
    /// A decoded image. Only Android's graphics library makes one, so none exists on this machine.
    /// </summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        private Bitmap()
        {
        }

        /// <summary>
        /// Width in pixels.
        /// </summary>
        public int Width => throw BitmapFactory.NoGraphics();

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public int Height => throw BitmapFactory.NoGraphics();

        /// <summary>
        /// The packed ARGB colour of one pixel.
        /// </summary>
        public int GetPixel(int x, int y) => throw BitmapFactory.NoGraphics();

        /// <summary>
        /// Size and pixel format of the bitmap's memory.
        /// </summary>
        public AndroidBitmapInfo GetBitmapInfo() => throw BitmapFactory.NoGraphics();

        /// <summary>
        /// Pins the pixel memory and returns its address.
        /// </summary>
        public IntPtr LockPixels() => throw BitmapFactory.NoGraphics();

        /// <summary>
        /// Releases the pixel memory pinned by <see cref="LockPixels"/>.
        /// </summary>
        public void UnlockPixels() => throw BitmapFactory.NoGraphics();
    }
}
