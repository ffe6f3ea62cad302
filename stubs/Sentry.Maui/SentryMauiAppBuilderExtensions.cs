// Stand-in for Sentry.Maui (not served by the registry; the Sentry SDK it builds on is).
using Android.Runtime;
using Sentry.Maui;
using Sentry.Protocol;

namespace Microsoft.Maui.Hosting
{
    /// <summary>
    /// Adds Sentry to a MAUI app.
    /// </summary>
    public static class SentryMauiAppBuilderExtensions
    {
        /// <summary>
        /// The environment variable that names the Sentry project of the deployment.
        /// </summary>
        public const string DsnEnvironmentVariable = "SENTRY_DSN";

        /// <summary>
        /// Starts the Sentry SDK with the options the callback sets, the deployment's DSN (from the
        /// environment, where set) in place of the app's, and reports the exceptions that escape the
        /// app's main thread as unhandled.
        /// </summary>
        public static MauiAppBuilder UseSentry(this MauiAppBuilder builder, Action<SentryMauiOptions> configureOptions)
        {
            var options = new SentryMauiOptions();
            configureOptions?.Invoke(options);
            options.Dsn = Environment.GetEnvironmentVariable(DsnEnvironmentVariable) ?? options.Dsn;
            SentrySdk.Init(options);
            AndroidEnvironment.UnhandledExceptionRaiser -= OnUnhandledException;
            AndroidEnvironment.UnhandledExceptionRaiser += OnUnhandledException;
            return builder;
        }

        private static void OnUnhandledException(object sender, RaiseThrowableEventArgs args)
        {
            args.Exception.Data[Mechanism.HandledKey] = false;
            args.Exception.Data[Mechanism.MechanismKey] = nameof(AndroidEnvironment.UnhandledExceptionRaiser);
            SentrySdk.CaptureException(args.Exception);
            SentrySdk.Flush(TimeSpan.FromSeconds(5));
        }
    }
}
