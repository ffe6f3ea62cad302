/*
 * One consent-status submission with a boolean status; each instance gets a new random Id unless
 * overwritten, and RetryCount starts at zero.
 */
namespace Component.Consent.Abstraction.Models;

using System;

public class ConsentStatusRequest
{
    public Guid Id { get; set; } = Guid.NewGuid();
    
    public string FeatureKey { get; set; }
    
    public bool ConsentStatus { get; set; }
    
    public string Version { get; set; }
    
    public bool IsOperationalConsent { get; set; }
    
    public string Country { get; set; }

    public int RetryCount { get; set; }
}
