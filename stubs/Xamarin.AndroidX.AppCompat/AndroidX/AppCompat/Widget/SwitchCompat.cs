// Stand-in for AndroidX AppCompat (Xamarin.AndroidX.AppCompat), which exists only in Android builds.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace AndroidX.AppCompat.Widget
{
    /// <summary>
    /// The AppCompat-styled on/off switch, the platform view of MAUI's Switch.
    /// </summary>
    public class SwitchCompat : View
    {
        /// <summary>
        /// Creates the switch in the given context.
        /// </summary>
        public SwitchCompat(Context context) : base(context)
        {
        }

        /// <summary>
        /// The drawable of the track.
        /// </summary>
        public Drawable TrackDrawable { get; set; } = new Drawable();

        /// <summary>
        /// The drawable of the thumb.
        /// </summary>
        public Drawable ThumbDrawable { get; set; } = new Drawable();
    }
}
