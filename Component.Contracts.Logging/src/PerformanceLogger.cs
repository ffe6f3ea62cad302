using System.Diagnostics;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;

namespace Component.Contracts.Logging;

/// <summary>
/// Times a using block; on Dispose logs its duration under the key, through a logger made by the provider,
/// and tracks it as a "Performance" event (fields MeasurementKey and Duration in whole milliseconds) through the
/// feature tracking service, run by the task service.
/// </summary>
public class PerformanceLogger : IDisposable
{
    private const string EventType = "Performance";

    private readonly Component.Core.Logging.PerformanceLogger _performanceLogger;
    private readonly string _key;
    private readonly IFeatureTrackingService _featureTrackingService;
    private readonly ITaskService _taskService;
    private readonly Stopwatch _stopwatch;

    public PerformanceLogger(ILoggerProvider loggerProvider, string key, IFeatureTrackingService featureTrackingService, ITaskService taskService)
    {
        _performanceLogger = new Component.Core.Logging.PerformanceLogger(loggerProvider.CreateLogger(nameof(PerformanceLogger)), key);
        _key = key;
        _featureTrackingService = featureTrackingService;
        _taskService = taskService;
        _stopwatch = Stopwatch.StartNew();
    }

    /// <summary>
    /// Logs and tracks the time since construction; the tracking runs in the background.
    /// </summary>
    public void Dispose()
    {
        _stopwatch.Stop();
        _performanceLogger.Dispose();

        var trackingEvent = new DataTrackingEvent(EventType);
        trackingEvent.Add("MeasurementKey", _key);
        trackingEvent.Add("Duration", _stopwatch.ElapsedMilliseconds);
        _taskService.Run(() => _featureTrackingService.TrackEvent(DataTrackingContext.ApplicationAnalytics, trackingEvent));
    }
}
