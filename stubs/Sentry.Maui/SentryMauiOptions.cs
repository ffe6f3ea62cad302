// Stand-in for Sentry.Maui (not served by the registry; the Sentry SDK it builds on is).
using Sentry.Extensions.Logging;

namespace Sentry.Maui
{
    /// <summary>
    /// Sentry's options for a MAUI app: the SDK's options with the logging levels (e.g. MinimumEventLevel).
    /// </summary>
    public class SentryMauiOptions : SentryHostOptions
    {
    }
}
