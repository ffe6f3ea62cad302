namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.BasicDataServices;

/// <summary>
/// Builds the FAPI requests that read and write the digital assistant's settings-changed flag, and reads the answer.
/// </summary>
public interface IWasChangedRequest
{
}
