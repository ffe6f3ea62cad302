// Stand-in for AndroidX Core (Xamarin.AndroidX.Core), which exists only in Android builds.
using Android.Content;

namespace AndroidX.Core.Content
{
    /// <summary>
    /// Shares the app's files with other apps through content addresses.
    /// </summary>
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// The content address of the file under the provider's authority, its full path below the "root" path.
        /// </summary>
        public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var segments = file.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(System.Uri.EscapeDataString);
            return global::Android.Net.Uri.Parse("content://" + authority + "/root/" + string.Join("/", segments));
        }
    }
}
