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

        /// <summary>
        /// The drawable's own width in pixels, -1 if it has none.
        /// </summary>
        public virtual int IntrinsicWidth { get; set; } = -1;

        /// <summary>
        /// The ARGB tint colour, or null if none was set.
        /// </summary>
        public int? TintColor { get; private set; }

        /// <summary>
        /// How the tint blends in, or null if none was set.
        /// </summary>
        public PorterDuff.Mode? TintMode { get; private set; }

        /// <summary>
        /// Tints the drawable with the ARGB colour.
        /// </summary>
        public void SetTint(int tintColor)
        {
            TintColor = tintColor;
        }

        /// <summary>
        /// Sets how the tint blends in.
        /// </summary>
        public void SetTintMode(PorterDuff.Mode tintMode)
        {
            TintMode = tintMode;
        }
    }
}
