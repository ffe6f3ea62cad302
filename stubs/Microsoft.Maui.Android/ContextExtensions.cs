// Stand-in for ContextExtensions.FromPixels, which MAUI has only in its Android build.
namespace Microsoft.Maui.Platform
{
    /// <summary>
    /// Unit conversions on an Android context.
    /// </summary>
    public static class ContextExtensions
    {
        /// <summary>
        /// Converts device pixels to device-independent units.
        /// </summary>
        public static double FromPixels(this global::Android.Content.Context context, double pixels) =>
            pixels / context.Resources.DisplayMetrics.Density;
    }
}
