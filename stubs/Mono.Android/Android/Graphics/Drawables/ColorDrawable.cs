// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A drawable filled with one colour.
    /// </summary>
    public class ColorDrawable : Drawable
    {
        /// <summary>
        /// Creates the drawable with the given colour.
        /// </summary>
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        /// <summary>
        /// The fill colour.
        /// </summary>
        public Color Color { get; }
    }
}
