/*
 * Payload pairing a success flag with a raw response string.
 */
namespace Component.Consent.Abstraction.Models.Payloads;

public class ConsentStatusResponse
{
    public string Response { get; set; }
        
    public bool IsSuccess { get; set; }
}
