/*
 * Event data whose feature key is fixed at construction; old and new statuses are set afterwards
 * and default to NotRequested.
 */
namespace Component.Consent.Abstraction.Models;

using System;
using Enum;

public class ConsentStatusChangedEventArgs : EventArgs
{
    public ConsentStatusChangedEventArgs(string featureKey)
    {
        FeatureKey = featureKey;
    }

    public string FeatureKey { get; }
        
    public ConsentStatus OldConsentStatus { get; set; }
        
    public ConsentStatus NewConsentStatus { get; set; }
}
