using Component.Consent.Abstraction;
using Component.Contracts;
using Microsoft.Extensions.Logging;

namespace Component.Contracts.Logging;

/// <summary>
/// Times a using block and logs its duration under the key, through a logger made by the provider.
/// </summary>
public class PerformanceLogger : Component.Core.Logging.PerformanceLogger
{
    public PerformanceLogger(ILoggerProvider loggerProvider, string key, IFeatureTrackingService featureTrackingService, ITaskService taskService)
        : base(loggerProvider.CreateLogger(nameof(PerformanceLogger)), key)
    {
    }
}
