// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    /// <summary>
    /// A widget on the screen.
    /// </summary>
    public class View : Java.Lang.Object
    {
        /// <summary>
        /// Creates the view in the given context.
        /// </summary>
        public View(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// The context the view runs in.
        /// </summary>
        public Context Context { get; }

        /// <summary>
        /// The view's background.
        /// </summary>
        public Drawable Background { get; set; }

        /// <summary>
        /// Whether a long press is handled.
        /// </summary>
        public bool LongClickable { get; set; } = true;

        /// <summary>
        /// True from RequestLayout until the next layout pass.
        /// </summary>
        public bool IsLayoutRequested { get; private set; }

        /// <summary>
        /// Left padding in pixels.
        /// </summary>
        public int PaddingLeft { get; private set; }

        /// <summary>
        /// Top padding in pixels.
        /// </summary>
        public int PaddingTop { get; private set; }

        /// <summary>
        /// Right padding in pixels.
        /// </summary>
        public int PaddingRight { get; private set; }

        /// <summary>
        /// Bottom padding in pixels.
        /// </summary>
        public int PaddingBottom { get; private set; }

        /// <summary>
        /// Sets the padding in pixels.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
            (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);
        }

        /// <summary>
        /// Asks for a new layout pass.
        /// </summary>
        public void RequestLayout()
        {
            IsLayoutRequested = true;
        }

        /// <summary>
        /// Asks for a redraw; the host draws nothing.
        /// </summary>
        public void PostInvalidate()
        {
        }
    }
}
