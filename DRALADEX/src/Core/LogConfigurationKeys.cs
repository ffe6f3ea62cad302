using Component.Contracts.Models;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core;

/// <summary>
/// Configuration keys of the app's log.
/// </summary>
public static class LogConfigurationKeys
{
    private const string ServiceName = "Log";

    /// <summary>
    /// The channels the log writes to; LogChannels.Default when none are stored.
    /// </summary>
    public static readonly ConfigurationKey<LogChannels> LogChannels = new(ServiceName, nameof(LogChannels), RENBEVIA.Foundation.Logger.LogChannels.Default);
}
