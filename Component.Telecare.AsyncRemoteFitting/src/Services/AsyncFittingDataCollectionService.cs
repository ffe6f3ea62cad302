using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.Services;

/// <summary>
/// Service responsible for tracking fitting data collection events.
/// </summary>
public class AsyncFittingDataCollectionService(IFeatureTrackingService featureTrackingService)
    : IAsyncFittingDataCollectionService
{
    /// <summary>
    /// Tracks the fitting data.
    /// </summary>
    /// <param name="data">The data collected in fitting</param>
    public async Task TrackFittingData(Dictionary<string, object> data)
    {
        // Nothing is sent for null or empty data, so no event is ever tracked without fields.
        if (data == null || data.Count == 0)
        {
            return;
        }

        DataTrackingEvent trackingEvent = new(DataTrackingEventType.AsyncRemoteFitting);
        foreach (var item in data)
        {
            // Every entry is copied into the event under its own key, in the dictionary's
            // enumeration order.
            trackingEvent.Add(item.Key, item.Value);
        }

        // The event is always sent in the online tracking context.
        await featureTrackingService.TrackEvent(DataTrackingContext.Online, trackingEvent);
    }
}
