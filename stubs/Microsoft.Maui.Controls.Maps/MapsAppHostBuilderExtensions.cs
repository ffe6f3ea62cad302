// Stand-in for Microsoft.Maui.Controls.Maps (not served by the registry).
namespace Microsoft.Maui.Controls.Hosting
{
    /// <summary>
    /// Adds maps to a MAUI app; the app shows no map, so there is nothing to register.
    /// </summary>
    public static class MapsAppHostBuilderExtensions
    {
        /// <summary>
        /// Adds the map control.
        /// </summary>
        public static MauiAppBuilder UseMauiMaps(this MauiAppBuilder builder) => builder;
    }
}
