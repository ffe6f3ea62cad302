/*
 * Base IConsentConfiguration whose feature list, UI info and service link are abstract; the other
 * members are overridable auto-properties, with statuses defaulting to NotRequested.
 */
namespace Component.Consent.Abstraction.Models;

using Enum;

public abstract class AbstractConsentConfiguration : IConsentConfiguration
{
    public abstract string[] FeaturesSupported { get; set; }
    
    public virtual ConsentStatus OperationalConsentStatus { get; set; }
    
    public virtual ConsentStatus DataCollectionConsentStatus { get; set; }
    
    public virtual bool IsOperationalConsentMandatory { get; set; }
    
    public abstract UiInfo UiInfo { get; set; }
    
    public virtual SubConsent[] SubConsents { get; set; }
    
    public abstract string ServiceNameLink { get; set; }
}
