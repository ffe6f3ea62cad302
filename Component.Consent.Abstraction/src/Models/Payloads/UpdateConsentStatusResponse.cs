/*
 * Payload carrying only an error message from a status update.
 */
namespace Component.Consent.Abstraction.Models.Payloads;

public class UpdateConsentStatusResponse
{
    public string ErrorMessage { get; set; }
}
