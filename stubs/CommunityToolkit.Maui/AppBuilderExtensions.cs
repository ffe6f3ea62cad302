// Stand-in for CommunityToolkit.Maui with its Camera and MediaElement packages (not served by the registry).
namespace CommunityToolkit.Maui
{
    /// <summary>
    /// Adds the toolkit, its camera view and its media element to a MAUI app; the app uses none of their views, so
    /// there is nothing to register.
    /// </summary>
    public static class AppBuilderExtensions
    {
        /// <summary>
        /// Adds the toolkit.
        /// </summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;

        /// <summary>
        /// Adds the camera view.
        /// </summary>
        public static MauiAppBuilder UseMauiCameraView(this MauiAppBuilder builder) => builder;

        /// <summary>
        /// Adds the media element.
        /// </summary>
        public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder) => builder;
    }
}
