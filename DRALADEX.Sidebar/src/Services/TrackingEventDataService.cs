/*
 * Forwards one name and value pair to the feature tracking service as an event of the given type
 * and context.
 */
using DRALADEX.Sidebar.Contracts;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;

namespace DRALADEX.Sidebar.Services;
public class TrackingEventDataService : ITrackingEventDataService
{
    private readonly IFeatureTrackingService _featureTrackingService;
    public TrackingEventDataService(IFeatureTrackingService featureTrackingService)
    {
        _featureTrackingService = featureTrackingService;
    }

    public void TrackingEventData(DataTrackingContext dataTrackingContext, string eventType, string name, string value)
    {
        // The collection initializer adds a single entry keyed by name, so each call records
        // exactly one value.
        _featureTrackingService.TrackEvent(dataTrackingContext, new DataTrackingEvent(eventType)
        {
            {name, value }
        });
    }
}
