namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.BasicDataServices;

/// <summary>
/// Builds the FAPI request that writes the digital assistant's actor settings to a hearing instrument.
/// </summary>
public interface IActorSettingsRequest
{
}
