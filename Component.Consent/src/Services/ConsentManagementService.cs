/*
 * Turns consent-related requests into page navigations through the injected navigation service,
 * with each public method opening one fixed view path. Only the feature-specific settings call
 * builds its own parameters. The privacy-notice and terms methods also write an information log
 * before navigating.
 */
using System.Threading.Tasks;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Microsoft.Extensions.Logging;

namespace Component.Consent.Services;

public class ConsentManagementService : IConsentManagementService
{
    private readonly ILogger<ConsentManagementService> _logger;
    private readonly INavigationService _navigationService;

    public ConsentManagementService(INavigationService navigationService, ILogger<ConsentManagementService> logger)
    {
        _navigationService = navigationService;
        _logger = logger;
    }

    public Task ManageConsents()
    {
        // Passing null means the consent settings view receives no navigation parameters.
        return _navigationService.NavigateAsync(ViewPaths.ConsentSettings, null);
    }

    public Task ManageConsents(string featureKey)
    {
        // The key name comes from a shared constant, so whatever reads the feature key from these
        // parameters must use that same constant.
        NavigationParameters navigationParameters = new NavigationParameters();
        navigationParameters.Add(StringConstants.FeatureKey, featureKey);
        return _navigationService.NavigateAsync(ViewPaths.FeaturePrivacySettings, navigationParameters);
    }

    public async Task ShowPrivacyNotice()
    {
        // Logging comes first, so the entry is written even if the navigation that follows fails.
        _logger.LogInformation("Showing privacy notice");
        await _navigationService.NavigateAsync(ViewPaths.PrivacyNoticePage, null);
    }

    public async Task ShowTermsAndConditions()
    {
        _logger.LogInformation("Showing General terms and conditions");
        await _navigationService.NavigateAsync(ViewPaths.TermsAndConditionsPage, null);
    }
    
    public async Task ManageConsentStatus(string featureKey, INavigationParameters navigationParameters)
    {
        // The caller's parameters are forwarded unchanged, so the caller must supply everything
        // the switch page needs.
        await _navigationService.NavigateAsync(ViewPaths.ConsentSwitchPage, navigationParameters);
    }
}
