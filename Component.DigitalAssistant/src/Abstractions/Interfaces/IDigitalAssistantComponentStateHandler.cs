namespace Component.DigitalAssistant.Abstractions.Interfaces;

/// <summary>
/// Tells whether the connected hearing aids support the digital assistant.
/// </summary>
public interface IDigitalAssistantComponentStateHandler
{
    /// <summary>
    /// Raised when the digital assistant's support is known or has changed.
    /// </summary>
    event EventHandler<DigitalAssistantSupportedEventArgs> NotifyDigitalAssistantSupport;

    /// <summary>
    /// True when the connected hearing aids support the digital assistant.
    /// </summary>
    Task<bool> IsDigitalAssistantSupported();
}
