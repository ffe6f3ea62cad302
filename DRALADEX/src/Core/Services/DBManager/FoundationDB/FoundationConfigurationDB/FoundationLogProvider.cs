using Microsoft.Extensions.Logging;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// Writes the entries of Microsoft.Extensions.Logging loggers into the SDK log.
/// </summary>
public class FoundationLogProvider : ILoggerProvider
{
    /// <inheritdoc />
    public ILogger CreateLogger(string categoryName) => new FoundationLogger(categoryName);

    /// <summary>
    /// The loggers hold nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}
