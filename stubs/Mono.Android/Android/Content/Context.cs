// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views.Accessibility;

namespace Android.Content
{
    /// <summary>
    /// The app's environment: its package, resources and system services.
    /// </summary>
    public class Context : Java.Lang.Object
    {
        /// <summary>
        /// Name of the accessibility system service.
        /// </summary>
        public const string AccessibilityService = "accessibility";

        private readonly Dictionary<string, object> _systemServices = new()
        {
            [AccessibilityService] = new AccessibilityManager(),
        };

        /// <summary>
        /// The app's package name, as the host sets it.
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// The app's resources.
        /// </summary>
        public Resources Resources { get; } = new();

        /// <summary>
        /// The drawable with the given resource id.
        /// </summary>
        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        /// <summary>
        /// The system service with the given name, or null if there is none.
        /// </summary>
        public object GetSystemService(string name) => _systemServices.GetValueOrDefault(name);
    }
}
