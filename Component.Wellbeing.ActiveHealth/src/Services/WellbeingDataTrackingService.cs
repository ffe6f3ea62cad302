/*
 * Forwards a named analytics event and its parameters to the feature tracking service under the
 * anonymous context.
 */
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Component.Wellbeing.ActiveHealth.Services;

public class WellbeingDataTrackingService : IWellbeingDataTrackingService
{
    private readonly IFeatureTrackingService _featureTrackingService;

    public WellbeingDataTrackingService(IFeatureTrackingService featureTrackingService)
    {
        _featureTrackingService = featureTrackingService;
    }

    public async Task TrackEvent(string eventType, IDictionary<string, object> parameters)
    {
        // A blank event type or null parameters sends nothing; an empty dictionary still sends an
        // event without parameters.
        if (string.IsNullOrWhiteSpace(eventType) || parameters == null)
        {
            return;
        }

        var dataTrackingEvent = new DataTrackingEvent(eventType);

        foreach (var parameter in parameters)
        {
            if (string.IsNullOrWhiteSpace(parameter.Key))
            {
                // A single blank key drops the whole event, including parameters already copied.
                return;
            }
            dataTrackingEvent.Add(parameter.Key, parameter.Value);
        }

        await _featureTrackingService.TrackEvent(DataTrackingContext.Anonymous, dataTrackingEvent);
    }

}
