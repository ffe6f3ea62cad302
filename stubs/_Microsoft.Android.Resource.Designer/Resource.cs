// Stand-in for the resource designer assembly that Android builds generate from the app's res/ folders.
namespace _Microsoft.Android.Resource.Designer
{
    /// <summary>
    /// Ids of the app's Android resources.
    /// </summary>
    public class Resource
    {
        /// <summary>
        /// Ids of the drawables.
        /// </summary>
        public class Drawable
        {
            /// <summary>
            /// The remote control slider's track.
            /// </summary>
            public const int slider_drawable = 0x7f080001;

            /// <summary>
            /// The small icon of the app's push notifications.
            /// </summary>
            public const int draladex_logo_push_notification = 0x7f080002;
        }
    }
}
