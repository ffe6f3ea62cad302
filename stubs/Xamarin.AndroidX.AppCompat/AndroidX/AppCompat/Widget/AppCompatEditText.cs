// Stand-in for AndroidX AppCompat (Xamarin.AndroidX.AppCompat), which exists only in Android builds.
using Android.Content;
using Android.Widget;

namespace AndroidX.AppCompat.Widget
{
    /// <summary>
    /// The AppCompat-styled text box.
    /// </summary>
    public class AppCompatEditText : EditText
    {
        /// <summary>
        /// Creates the text box in the given context.
        /// </summary>
        public AppCompatEditText(Context context) : base(context)
        {
        }
    }
}
