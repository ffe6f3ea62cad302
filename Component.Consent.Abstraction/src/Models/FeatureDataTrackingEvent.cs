/*
 * Internal pairing of an event type name with read-only named field values.
 */
namespace Component.Consent.Abstraction.Models;

using System.Collections.Generic;

internal class FeatureDataTrackingEvent
{
    public string EventType { get; set; }
        
    public IReadOnlyDictionary<string, object> Fields { get; set; }
}
