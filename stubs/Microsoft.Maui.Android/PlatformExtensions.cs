// Stand-in for Platform.AppContext, a member MAUI Essentials has only in its Android build.
namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// The Android members of <see cref="Platform"/>.
    /// </summary>
    public static class PlatformExtensions
    {
        extension(Platform)
        {
            /// <summary>
            /// The application's context.
            /// </summary>
            public static global::Android.Content.Context AppContext => global::Android.App.Application.Context;
        }
    }
}
