namespace Component.DigitalAssistant.Abstractions;

/// <summary>
/// Raised when the digital assistant's support by the connected hearing aids is known.
/// </summary>
public class DigitalAssistantSupportedEventArgs : EventArgs
{
}
