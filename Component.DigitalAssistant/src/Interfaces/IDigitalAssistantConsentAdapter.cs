namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// Opens the app's consent management.
/// </summary>
public interface IDigitalAssistantConsentAdapter
{
    Task NavigateToConsentManagementPage();
}
