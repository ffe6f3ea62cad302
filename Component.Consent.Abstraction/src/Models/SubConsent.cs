/*
 * Consent status and UI info for one sub-feature key, held in a configuration's SubConsents array.
 */
using Component.Consent.Abstraction.Enum;

namespace Component.Consent.Abstraction.Models
{
    public class SubConsent
    {
        public string SubFeatureKey { get; set; }
        
        public ConsentStatus ConsentStatus { get; set; }
        
        public UiInfo UiInfo { get; set; }
    }
}
