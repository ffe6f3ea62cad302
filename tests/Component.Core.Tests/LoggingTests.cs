using Component.Core.Logging;
using Microsoft.Extensions.Logging;

namespace Component.Core.Tests;

public class LoggingTests
{
    private class RecordingLogger : ILogger
    {
        public List<(LogLevel Level, string Message, object State)> Entries { get; } = new();
        public IDisposable BeginScope<TState>(TState state) => null;
        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
            Entries.Add((logLevel, formatter(state, exception), state));
    }

    [Fact]
    public void PerformanceLogger_LogsTheKeyAndDurationWithTheExtraDimensions()
    {
        var logger = new RecordingLogger();

        using (new PerformanceLogger(logger, "Readout", new Dictionary<string, string> { { "Side", "Left" } }))
        {
            Thread.Sleep(5);
        }

        var entry = Assert.Single(logger.Entries);
        Assert.Equal(LogLevel.Information, entry.Level);
        Assert.Equal("[PERFORMANCE] Readout", entry.Message);
        var dimensions = Assert.IsAssignableFrom<IDictionary<string, string>>(entry.State);
        Assert.Equal("Readout", dimensions["MeasurementKey"]);
        Assert.Equal("Left", dimensions["Side"]);
        Assert.True(long.Parse(dimensions["Duration"]) >= 5);
    }
}
