using System.Globalization;
using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Microsoft.Extensions.Logging;

namespace Component.Consent.ViewModels;

/// <summary>
/// Asks for a feature's data-collection consent with the legal text in the chosen language; the
/// answer leads to the thank-you or the no-problem page.
/// </summary>
public class DataCollectionConsentPageViewModel : BaseConsentViewModel<DataCollectionConsentPageViewModel>
{
    private readonly IConsentTextService _consentTextService;
    private readonly IConsentNavigationService _consentNavigationService;
    private readonly ILocalizationService _localizationService;
    private bool _isLegalTextAvailable;

    public DataCollectionConsentPageViewModel(ILogger<DataCollectionConsentPageViewModel> logger, IConsentTextService consentTextService,
        IConsentNavigationService consentNavigationService, ILocalizationService localizationService)
        : base(logger)
    {
        _consentTextService = consentTextService;
        _consentNavigationService = consentNavigationService;
        _localizationService = localizationService;
        ConsentCommand = new AsyncCommand(_ => Answer(ViewPaths.DataCollectionThankYouPage, ConsentStatus.Consented));
        DeclineCommand = new AsyncCommand(_ => Answer(ViewPaths.DataCollectionNoProblemPage, ConsentStatus.Declined));
    }

    public string FeatureKey { get; private set; }

    public bool IsLegalTextAvailable
    {
        get => _isLegalTextAvailable;
        set => SetProperty(ref _isLegalTextAvailable, value);
    }

    public string AcceptText => _localizationService.GetLocalizedString(nameof(AcceptText));

    public string DeclineText => _localizationService.GetLocalizedString(nameof(DeclineText));

    public IAsyncCommand ConsentCommand { get; }

    public IAsyncCommand DeclineCommand { get; }

    /// <summary>
    /// Coming back to the page, without parameters, keeps what it shows.
    /// </summary>
    public override async Task OnNavigatedTo(INavigationParameters parameters)
    {
        if (parameters == null)
        {
            return;
        }

        FeatureKey = parameters.GetValue<string>(StringConstants.FeatureKey);
        await LoadLanguages(_consentTextService);
    }

    public override async Task OnLanguageChanged(CultureInfo cultureInfo)
    {
        var legalText = await _consentTextService.GetDataCollectionConsentText(FeatureKey, cultureInfo);
        Title = legalText?.Title;
        LegalText = legalText?.Text;
        IsLegalTextAvailable = legalText != null;
    }

    private Task Answer(string viewPath, ConsentStatus consentStatus)
    {
        var parameters = new NavigationParameters();
        parameters.Add(StringConstants.FeatureKey, FeatureKey);
        parameters.Add(StringConstants.ConsentStatus, consentStatus);
        return _consentNavigationService.NavigateAsync(viewPath, parameters);
    }
}
