// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A filled shape with an optional outline.
    /// </summary>
    public class GradientDrawable : Drawable
    {
        /// <summary>
        /// The ARGB fill colour, or null if none was set.
        /// </summary>
        public int? FillColor { get; private set; }

        /// <summary>
        /// The shape.
        /// </summary>
        public ShapeType? Shape { get; private set; }

        /// <summary>
        /// The outline's width in pixels.
        /// </summary>
        public int StrokeWidth { get; private set; }

        /// <summary>
        /// The outline's ARGB colour.
        /// </summary>
        public int StrokeColor { get; private set; }

        /// <summary>
        /// Fills the shape with the ARGB colour.
        /// </summary>
        public void SetColor(int argb)
        {
            FillColor = argb;
        }

        /// <summary>
        /// Sets the shape.
        /// </summary>
        public void SetShape(ShapeType shape)
        {
            Shape = shape;
        }

        /// <summary>
        /// Sets the drawable's own size in pixels.
        /// </summary>
        public void SetSize(int width, int height)
        {
            IntrinsicWidth = width;
            IntrinsicHeight = height;
        }

        /// <summary>
        /// Sets the outline's width in pixels and ARGB colour.
        /// </summary>
        public void SetStroke(int width, int color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }
    }
}
