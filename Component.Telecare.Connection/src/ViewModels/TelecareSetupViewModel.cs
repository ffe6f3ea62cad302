/*
 * Drives the Telecare consent page. On each navigation to the page it builds the consent
 * description with the brand name, and its setup command checks consent before starting a
 * connection. Granted consent goes straight to connection setup; any other stored status forces a
 * consent request, where Granted proceeds and Denied cancels through the cancel service.
 * Connection setup either takes the serial-number route, which jumps to remote control after an
 * earlier pairing or else loads practice information to pick the practice info page or code entry,
 * or it hands off to the web-code decision service.
 */
using System.Globalization;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Telecare.Connection.Services.Interfaces;
using Component.Core.Navigation;
using Component.Telecare.Connection.Contracts;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Constants;
using Component.Branding.Abstractions.Enums;
using Component.Branding.Abstractions.Models;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;

namespace Component.Telecare.Connection.ViewModels;

public sealed partial class TelecareSetupViewModel : ObservableObject, INavigableTo, IBackButtonAware
{
    private readonly INavigationService _navigationService;
    private readonly ILocalizationService _localizationService;
    private readonly IPracticeInfoService _practiceInfoService;
    private readonly IUserInterfaceService _userInterfaceService;
    private readonly IConnectionOptionsDecisionService _connectionOptionsDecisionService;
    private readonly IBrandingService _brandingService;
    private readonly IConsentService _consentService;
    private readonly ICancelTelecareConnectionService _cancelTelecareConnectionService;
    private readonly ICheckTelecareStayConnected _checkTelecareStayConnected;

    [ObservableProperty]
    private string _teleCareConsentPageFeatureDescription;

    public TelecareSetupViewModel(INavigationService navigationService, ILocalizationService localizationService, IPracticeInfoService practiceInfoService, IUserInterfaceService userInterfaceService, IConnectionOptionsDecisionService connectionOptionsDecisionService, IBrandingService brandingService, IConsentService consentService, ICancelTelecareConnectionService cancelTelecareConnectionService, ICheckTelecareStayConnected checkTelecareStayConnected)
    {
        _navigationService = navigationService;
        _localizationService = localizationService;
        _practiceInfoService = practiceInfoService;
        _userInterfaceService = userInterfaceService;
        _connectionOptionsDecisionService = connectionOptionsDecisionService;
        _brandingService = brandingService;
        _consentService = consentService;
        _cancelTelecareConnectionService = cancelTelecareConnectionService;
        _checkTelecareStayConnected = checkTelecareStayConnected;
    }

    /// <summary>
    /// Going back cancels the connection, the same as the cancel command.
    /// </summary>
    public ICommand BackCommand => new AsyncRelayCommand(Back);

    /// <summary>
    /// The description is rebuilt on every navigation to this page.
    /// </summary>
    public async Task OnNavigatingTo(INavigationParameters parameters)
    {
        await UpdateTelecareConsentText();
    }

    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    [RelayCommand]
    private async Task CancelConnection()
    {
        await _cancelTelecareConnectionService.DeclineConsentAndNavigate();
    }

    [RelayCommand]
    private async Task SetupTelecareConnection()
    {
        var consentState = await _consentService.GetConsentStatus(ToggleFeatureConstantKeys.Telecare);
        switch (consentState)
        {
            case ConsentStatus.Granted:
                await InitializeTelecareConnection();
                break;
            case ConsentStatus.NotSet:
            // NotSet and every other unmatched status, including Denied, go through the forced
            // request, so a previously denied consent is asked for again.
            default:
            {
                var consentStatus = await _consentService.ForceRequestConsentFromUser(ToggleFeatureConstantKeys.Telecare);
                // A result other than Granted or Denied matches no case, so nothing further
                // happens.
                switch (consentStatus)
                {
                    case ConsentStatus.Granted:
                        await InitializeTelecareConnection();
                        break;

                    case ConsentStatus.Denied:
                        await CancelConnection();
                        break;
                }

                break;
            }
        }
    }

    private async Task InitializeTelecareConnection()
    {
        // The stay-connected checker chooses the serial-number route; all other cases use the
        // web-code decision flow.
        if (_checkTelecareStayConnected.ShouldDoSerialNumberPairing())
        {
            // An existing pairing goes straight to remote control without fetching practice
            // information.
            if (_checkTelecareStayConnected.WasAlreadyPairedWithTelecare())
            {
                await _userInterfaceService.NavigateToRemoteControl();
                return;
            }

            await HandleFreshInstallOrSetup();
        }
        else
        {
            await _connectionOptionsDecisionService.TryEstablishWebCodeConnectionAfterEvaluatingOptions();
        }
    }

    private async Task HandleFreshInstallOrSetup()
    {
        var practiceInfo = await _practiceInfoService.GetHcpInformation();
        // Both a model and a result state of 200 are required. A null result, a missing model or
        // any other state falls back to code entry; for example, state 404 with a model still goes
        // to code entry.
        if (practiceInfo is {Model: not null} && (int)practiceInfo.ResultState == 200)
        {
            // The model is passed under the key that PracticeInfoViewModel.OnNavigatedTo reads.
            var navigationParameters = new NavigationParameters { { "PracticeInfoModel", practiceInfo.Model } };
            await _navigationService.NavigateAsync(NavigationPaths.PracticeInfoPage, navigationParameters);
        }
        else
        {
            await _navigationService.NavigateAsync(NavigationPaths.CodeEntryPage);
        }
    }

    private async Task UpdateTelecareConsentText()
    {
        BrandInfo brandInfo = await _brandingService.GetBrandInfo();
        // The brand's display name is used only when the unbranded private-label feature is
        // enabled; otherwise the localized app name is used.
        string brandName = (await _brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.UnBrandedPrivateLabel))
                           .Equals(FeatureStatus.Enabled)
            ? brandInfo.BrandDisplayName
            : _localizationService.GetLocalizedString(LocalizationKeys.AppName);
        // A missing localized template becomes an empty string, so the description is empty rather
        // than string.Format throwing on null; the brand name is the only format argument.
        TeleCareConsentPageFeatureDescription =
            string.Format(
                CultureInfo.InvariantCulture,
                _localizationService.GetLocalizedString(LocalizationKeys.TeleCareConsentPageFeatureDescription) ??
                string.Empty, brandName);
    }

    private async Task Back()
    {
        await CancelConnection();
    }
}
