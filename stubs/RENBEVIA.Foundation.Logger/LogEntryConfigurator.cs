// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Display configuration per entry type: errors and exceptions red, test-automation entries blue,
    /// the rest black; every type is shown until configured otherwise.
    /// </summary>
    public class LogEntryConfigurator : ILogEntryConfigurator
    {
        private static readonly LogEntryConfiguration Default = new() { ColorCode = "#000000", ShouldShowInLog = true };

        private readonly Dictionary<string, LogEntryConfiguration> _configurations = new()
        {
            [nameof(LogMessageType.Error)] = new() { ColorCode = "#FF0000", ShouldShowInLog = true },
            [nameof(LogMessageType.Exception)] = new() { ColorCode = "#FF0000", ShouldShowInLog = true },
            [nameof(LogMessageType.TestAutomation)] = new() { ColorCode = "#0000FF", ShouldShowInLog = true },
        };

        /// <inheritdoc />
        public LogEntryConfiguration ResolveConfiguration(string type) =>
            type != null && _configurations.TryGetValue(type, out var configuration) ? configuration : Default;

        /// <summary>
        /// Sets the configuration of a type.
        /// </summary>
        public void Configure(string type, LogEntryConfiguration configuration) => _configurations[type] = configuration;
    }
}
