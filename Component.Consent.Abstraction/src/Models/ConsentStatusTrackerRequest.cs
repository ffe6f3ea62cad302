/*
 * Records one consent change with its time; each instance gets a new Guid, and ChangedAt stays
 * DateTime.MinValue if unset.
 */
namespace Component.Consent.Abstraction.Models;

using System;

public class ConsentStatusTrackerRequest
{
    public Guid Id { get; set; } = Guid.NewGuid();
    
    public string FeatureKey { get; set; }
    
    public bool ConsentStatus { get; set; }
    
    public bool IsOperationalConsent { get; set; }

    public DateTime ChangedAt { get; set; }

    public int RetryCount { get; set; }
}
