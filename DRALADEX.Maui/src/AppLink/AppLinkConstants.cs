/*
 * Constant pieces of the app link URL: the host, the fitting path segment and the scheme.
 */
namespace DRALADEX.Maui.AppLink
{
    public static class AppLinkConstants
    {
        public const string AppDomain = "links.example";
        public const string AsyncRemoteFittingPath = "fitting";
        public const string DataSchema = "https";
    }
}
