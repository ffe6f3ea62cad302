namespace Component.DigitalAssistant.Abstractions.Interfaces;

/// <summary>
/// The app's helper for the digital assistant.
/// </summary>
public interface IDigitalAssistantHelper
{
}
