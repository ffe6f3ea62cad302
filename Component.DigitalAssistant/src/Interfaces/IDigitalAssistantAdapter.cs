namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The app's adapter for the digital assistant.
/// </summary>
public interface IDigitalAssistantAdapter
{
}
