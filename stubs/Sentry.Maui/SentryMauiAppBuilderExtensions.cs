// Stand-in for Sentry.Maui (not served by the registry; the Sentry SDK it builds on is).
using Sentry.Maui;

namespace Microsoft.Maui.Hosting
{
    /// <summary>
    /// Adds Sentry to a MAUI app.
    /// </summary>
    public static class SentryMauiAppBuilderExtensions
    {
        /// <summary>
        /// Starts the Sentry SDK with the options the callback sets.
        /// </summary>
        public static MauiAppBuilder UseSentry(this MauiAppBuilder builder, Action<SentryMauiOptions> configureOptions)
        {
            var options = new SentryMauiOptions();
            configureOptions?.Invoke(options);
            SentrySdk.Init(options);
            return builder;
        }
    }
}
