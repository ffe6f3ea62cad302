// Stand-in for Platform.AppContext and Platform.CurrentActivity, members MAUI Essentials has only in its Android build.
namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// The Android members of <see cref="Platform"/>.
    /// </summary>
    public static class PlatformExtensions
    {
        private static global::Android.App.Activity _currentActivity;

        extension(Platform)
        {
            /// <summary>
            /// The application's context.
            /// </summary>
            public static global::Android.Content.Context AppContext => global::Android.App.Application.Context;

            /// <summary>
            /// The activity in the foreground, or null; the host sets it as its activities come and go.
            /// </summary>
            public static global::Android.App.Activity CurrentActivity
            {
                get => Volatile.Read(ref _currentActivity);
                set => Volatile.Write(ref _currentActivity, value);
            }
        }
    }
}
