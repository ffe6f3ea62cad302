// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// Something that can be drawn.
    /// </summary>
    public class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// The drawable's own height in pixels, -1 if it has none.
        /// </summary>
        public virtual int IntrinsicHeight { get; set; } = -1;
    }
}
