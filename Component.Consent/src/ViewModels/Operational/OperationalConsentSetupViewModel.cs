using System.Globalization;
using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Consent.Extensions;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;

namespace Component.Consent.ViewModels.Operational;

/// <summary>
/// Asks for a feature's operational consent with its text in the chosen language; consenting,
/// declining or going back ends the consent request.
/// </summary>
public class OperationalConsentSetupViewModel : BaseConsentViewModel<OperationalConsentSetupViewModel>
{
    private readonly IConsentTextService _consentTextService;
    private readonly IConsentNavigationService _consentNavigationService;
    private readonly IFittingCountryService _fittingCountryService;
    private readonly ILocalizationService _localizationService;
    private string _featureKey;
    private bool _isLegalTextAvailable;
    private bool _isGeneralDataCollectionConsented;

    public OperationalConsentSetupViewModel(ILogger<OperationalConsentSetupViewModel> logger, IConsentTextService consentTextService,
        IConsentNavigationService consentNavigationService, IFittingCountryService fittingCountryService, ILocalizationService localizationService)
        : base(logger)
    {
        _consentTextService = consentTextService;
        _consentNavigationService = consentNavigationService;
        _fittingCountryService = fittingCountryService;
        _localizationService = localizationService;
        ConsentedCommand = new AsyncCommand(_ => _consentNavigationService.CompleteConsentAsync(ConsentStatus.Consented));
        DeniededCommand = new AsyncCommand(_ => _consentNavigationService.CompleteConsentAsync(ConsentStatus.Declined));
    }

    public bool IsLegalTextAvailable
    {
        get => _isLegalTextAvailable;
        set => SetProperty(ref _isLegalTextAvailable, value);
    }

    /// <summary>
    /// Whether the fitting country allows data collection at all.
    /// </summary>
    public bool IsGeneralDataCollectionConsented
    {
        get => _isGeneralDataCollectionConsented;
        set => SetProperty(ref _isGeneralDataCollectionConsented, value);
    }

    public string ConsentButtonText => _localizationService.GetLocalizedString(nameof(ConsentButtonText));

    public string DoNotUseButtonText => _localizationService.GetLocalizedString(nameof(DoNotUseButtonText));

    public IAsyncCommand ConsentedCommand { get; }

    public IAsyncCommand DeniededCommand { get; }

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
        IsGeneralDataCollectionConsented = await _fittingCountryService.IsDataCollectionAllowed(await _fittingCountryService.GetFittingCountry()) == true;
        await LoadLanguages(_consentTextService);
    }

    public override async Task OnLanguageChanged(CultureInfo cultureInfo)
    {
        var consentText = await _consentTextService.GetOperationalConsentText(_featureKey, cultureInfo);
        Title = consentText.Title;
        LegalText = consentText.Text;
        IsLegalTextAvailable = !string.IsNullOrEmpty(consentText.Text);
    }

    /// <summary>
    /// Leaving with the back button skips the consent.
    /// </summary>
    public void OnBackButtonPressed()
    {
        _consentNavigationService.CompleteConsentAsync(ConsentStatus.Skipped).FireAndForgetSafeAsync();
    }
}
