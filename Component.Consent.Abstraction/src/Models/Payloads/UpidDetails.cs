/*
 * Payload with an existence flag, a TestData string and a country code.
 */
namespace Component.Consent.Abstraction.Models.Payloads;

public class UpidDetails
{
    public bool Exists { get; set; }
        
    public string TestData { get; set; }
        
    public string CountryCode { get; set; }
}
