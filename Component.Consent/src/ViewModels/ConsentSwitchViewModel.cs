using System.Globalization;
using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Consent.Extensions;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;

namespace Component.Consent.ViewModels;

/// <summary>
/// One feature's data-collection switch with its legal text. Without the feature's operational
/// consent the page offers to activate the feature instead.
/// </summary>
public class ConsentSwitchViewModel : BaseConsentViewModel<ConsentSwitchViewModel>
{
    private readonly IConsentService _consentService;
    private readonly IConsentTextService _consentTextService;
    private readonly IFittingCountryService _fittingCountryService;
    private readonly ILocalizationService _localizationService;
    private string _featureKey;
    private bool _isOperationalConsented;
    private bool _isGeneralDataCollectionConsented;
    private bool _isLegalTextAvailable;
    private bool _isToggled;

    public ConsentSwitchViewModel(ILogger<ConsentSwitchViewModel> logger, IConsentService consentService,
        IConsentTextService consentTextService, IFittingCountryService fittingCountryService, ILocalizationService localizationService)
        : base(logger)
    {
        _consentService = consentService;
        _consentTextService = consentTextService;
        _fittingCountryService = fittingCountryService;
        _localizationService = localizationService;
        ActivateFeatureCommand = new AsyncCommand(_ => ActivateFeature());
    }

    public bool IsOperationalConsented
    {
        get => _isOperationalConsented;
        set => SetProperty(ref _isOperationalConsented, value);
    }

    /// <summary>
    /// Whether the fitting country allows data collection at all.
    /// </summary>
    public bool IsGeneralDataCollectionConsented
    {
        get => _isGeneralDataCollectionConsented;
        set => SetProperty(ref _isGeneralDataCollectionConsented, value);
    }

    public bool IsLegalTextAvailable
    {
        get => _isLegalTextAvailable;
        set => SetProperty(ref _isLegalTextAvailable, value);
    }

    /// <summary>
    /// Switching on consents to data collection, switching off revokes it.
    /// </summary>
    public bool IsToggled
    {
        get => _isToggled;
        set
        {
            if (SetProperty(ref _isToggled, value))
            {
                _consentService.UpdateDataCollectionConsent(_featureKey, value ? ConsentStatus.Consented : ConsentStatus.Revoked).FireAndForgetSafeAsync();
            }
        }
    }

    public string DataConsentToggleText => _localizationService.GetLocalizedString(nameof(DataConsentToggleText));

    public string DataConsentToggleOptionalText => _localizationService.GetLocalizedString(nameof(DataConsentToggleOptionalText));

    public string DataConsentAccessibilityOnToggleText => _localizationService.GetLocalizedString(nameof(DataConsentAccessibilityOnToggleText));

    public string DataConsentAccessibilityOffToggleText => _localizationService.GetLocalizedString(nameof(DataConsentAccessibilityOffToggleText));

    public string ConsentFeatureAvailablityText => _localizationService.GetLocalizedString(nameof(ConsentFeatureAvailablityText));

    public string ActiveFeatureText => _localizationService.GetLocalizedString(nameof(ActiveFeatureText));

    public IAsyncCommand ActivateFeatureCommand { get; }

    /// <summary>
    /// Coming back to the page, without parameters, keeps what it shows.
    /// </summary>
    public override async Task OnNavigatedTo(INavigationParameters parameters)
    {
        if (parameters == null)
        {
            return;
        }

        _featureKey = parameters.GetValue<string>(StringConstants.FeatureKey);
        Title = _localizationService.GetLocalizedString($"{_featureKey}_Title");
        IsGeneralDataCollectionConsented = await _fittingCountryService.IsDataCollectionAllowed(await _fittingCountryService.GetFittingCountry()) == true;
        await LoadConsentStatus();
        await LoadLanguages(_consentTextService);
    }

    public override async Task OnLanguageChanged(CultureInfo cultureInfo)
    {
        var legalText = await _consentTextService.GetDataCollectionConsentText(_featureKey, cultureInfo);
        LegalText = legalText?.Text;
        IsLegalTextAvailable = legalText != null;
    }

    private async Task ActivateFeature()
    {
        await _consentService.ForceRequestConsentFromUser(_featureKey);
        await LoadConsentStatus();
    }

    private async Task LoadConsentStatus()
    {
        IsOperationalConsented = await _consentService.GetConsentStatus(_featureKey) == ConsentStatus.Consented;
        _isToggled = await _consentService.GetDataCollectionConsentStatus(_featureKey) == ConsentStatus.Consented;
        OnPropertyChanged(nameof(IsToggled));
    }
}
