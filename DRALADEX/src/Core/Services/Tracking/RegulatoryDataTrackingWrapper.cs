using Component.Contracts;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.TaskExtension;

namespace DRALADEX.Core.Services.Tracking;

/// <summary>
/// Decorates the app's event tracker: passes every event on and also tracks it as regulatory
/// data.
/// </summary>
public class RegulatoryDataTrackingWrapper : IAppCenterTracker
{
    private readonly IAppCenterTracker _appCenterTracker;
    private readonly Func<IRegulatoryDataTrackingService> _regulatoryDataTrackingService;

    /// <summary>
    /// Wraps the tracker; the regulatory data tracking is resolved when the first event comes,
    /// since its own services use the tracker.
    /// </summary>
    public RegulatoryDataTrackingWrapper(IAppCenterTracker appCenterTracker, Func<IRegulatoryDataTrackingService> regulatoryDataTrackingService)
    {
        _appCenterTracker = appCenterTracker;
        _regulatoryDataTrackingService = regulatoryDataTrackingService;
    }

    /// <summary>
    /// Tracks the event with the decorated tracker and as regulatory data.
    /// </summary>
    public void TrackEvents(string eventName, Dictionary<string, string> properties)
    {
        _appCenterTracker.TrackEvents(eventName, properties);
        _regulatoryDataTrackingService().TrackRegulatoryData(eventName, new Dictionary<string, string>(properties)).AsFireAndForget();
    }
}
