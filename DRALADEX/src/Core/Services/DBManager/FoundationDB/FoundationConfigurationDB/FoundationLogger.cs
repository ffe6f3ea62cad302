using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// A logger of one category that writes into the SDK log: entries with an exception as exceptions,
/// errors and critical entries as errors, the others as messages; each prefixed with its category.
/// </summary>
public class FoundationLogger : ILogger
{
    private readonly string _categoryName;

    public FoundationLogger(string categoryName)
    {
        _categoryName = categoryName;
    }

    /// <inheritdoc />
    public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

    /// <inheritdoc />
    public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

    /// <inheritdoc />
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
    {
        if (!IsEnabled(logLevel))
        {
            return;
        }

        var message = $"[{_categoryName}] {formatter(state, exception)}";
        if (exception is not null)
        {
            RENBEVIA.Foundation.Logger.Log.Exception(exception, info: message);
        }
        else if (logLevel >= LogLevel.Error)
        {
            RENBEVIA.Foundation.Logger.Log.Error(message);
        }
        else
        {
            RENBEVIA.Foundation.Logger.Log.Message(message);
        }
    }
}
