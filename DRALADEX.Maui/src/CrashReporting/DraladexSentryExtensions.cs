/*
 * Registers Sentry crash reporting on the MAUI builder with tracing off and session tracking on,
 * and passes every event through the crash report service's filter before upload.
 */
using DRALADEX.Core.Services.Extensions;
using Sentry.Extensions.Logging;
using Sentry.Maui;

namespace DRALADEX.Maui.CrashReporting;

public static class DraladexSentryExtensions
{
    public static MauiAppBuilder ConfigureSentry(this MauiAppBuilder builder)
    {
        return builder.UseSentry(options =>
        {
            options.Dsn =
                "https://PUBLIC_KEY@sentry.example/0";
            options.TracesSampleRate = 0;
            options.StackTraceMode = StackTraceMode.Enhanced;
            options.MinimumEventLevel = LogLevel.None;
            options.AutoSessionTracking = true;
            options.SetBeforeSend(BeforeSend);
        });
    }

    private static SentryEvent BeforeSend(SentryEvent @event)
    {
        // If the service can't be obtained, the null result drops the event, so nothing is sent
        // unfiltered.
        return SentryCrashReportService.Instance?.BeforeSend(@event);
    }
}
