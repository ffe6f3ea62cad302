/*
 * Contract for one feature's consent setup, holding both consent kinds' statuses alongside UI
 * navigation data and optional per-sub-feature consents.
 */
namespace Component.Consent.Abstraction.Models;

using Enum;

public interface IConsentConfiguration
{
    string[] FeaturesSupported { get; set; }
    
    ConsentStatus OperationalConsentStatus { get; set; }
    
    ConsentStatus DataCollectionConsentStatus { get; set; }
    
    bool IsOperationalConsentMandatory { get; set; }

    UiInfo UiInfo { get; set; }
    
    SubConsent[] SubConsents { get; set; }

    string ServiceNameLink { get; set; }
}
