/*
 * Payload stating, for a country code, whether pseudonymous and anonymous data collection are
 * allowed.
 */
namespace Component.Consent.Abstraction.Models.Payloads;

public class FittingCountryStatusResponse
{
    public string CountryCode { get; set; }
    
    public bool IsPseudonymousDataCollectionAllowed { get; set; }
    
    public bool IsAnonymousDataCollectionAllowed { get; set; }
}
