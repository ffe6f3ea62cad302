namespace Component.DigitalAssistant.Abstractions.Interfaces;

/// <summary>
/// Opens the digital assistant's pages.
/// </summary>
public interface IDigitalAssistantNavigator
{
    /// <summary>
    /// Opens the digital assistant; with <paramref name="isDigitalAssistant"/> true its chat page.
    /// </summary>
    Task NavigateToDigitalAssistant(bool isDigitalAssistant);

    /// <summary>
    /// Opens the digital assistant from a local notification that carried <paramref name="returningData"/>.
    /// </summary>
    Task NavigateToDigitalAssistantFromNotification(string returningData);
}
