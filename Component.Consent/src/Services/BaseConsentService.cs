using Component.Consent.Abstraction.Services;
using Component.Contracts;

namespace Component.Consent.Services;

/// <summary>
/// Holds the dependencies shared by the consent services. They are assigned as given, without null
/// checks, and are exposed only to derived classes.
/// </summary>
internal class BaseConsentService
{
    public BaseConsentService(INavigationService navigationService, IConsentTextService consentTextService,
        IConsentStatusService consentStatusService, IConsentNavigationService consentNavigationService)
    {
        NavigationService = navigationService;
        ConsentTextService = consentTextService;
        ConsentStatusService = consentStatusService;
        ConsentNavigationService = consentNavigationService;
    }

    protected INavigationService NavigationService { get; }

    /// <summary>
    ///     Service that contains all business logic to return consent data
    /// </summary>
    protected IConsentTextService ConsentTextService { get; }

    /// <summary>
    ///     Service that contains all business logic to maintain user consent status- accepted, rejected, etc.
    /// </summary>
    protected IConsentStatusService ConsentStatusService { get; }

    /// <summary>
    /// Consent-specific navigation, kept separate from the general NavigationService.
    /// </summary>
    protected IConsentNavigationService ConsentNavigationService { get; }
}
