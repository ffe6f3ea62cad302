// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Views.Accessibility
{
    /// <summary>
    /// The system's accessibility state.
    /// </summary>
    public class AccessibilityManager : Java.Lang.Object
    {
        /// <summary>
        /// True while an accessibility service (e.g. a screen reader) is on; the host switches it.
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
