using Component.Consent;
using Component.Contracts;
using Component.DigitalAssistant.Interfaces;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// Opens the app's consent management from the assistant.
/// </summary>
public class DigitalAssistantConsentAdapter : IDigitalAssistantConsentAdapter
{
    private readonly INavigationService _navigationService;

    /// <summary>
    /// Creates the adapter.
    /// </summary>
    public DigitalAssistantConsentAdapter(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    /// <summary>
    /// Navigates to the consent management settings page.
    /// </summary>
    public Task NavigateToConsentManagementPage()
    {
        return _navigationService.NavigateAsync(ViewPaths.ConsentSettings);
    }
}
