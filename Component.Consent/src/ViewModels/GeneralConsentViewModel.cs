using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;

namespace Component.Consent.ViewModels;

/// <summary>
/// The welcome page: the terms and conditions and the choice of the fitting country. Continuing
/// saves the country and hands over to the caller's continuation, or, asked for the operational
/// consent, ends the consent request consented.
/// </summary>
public class GeneralConsentViewModel : BaseConsentViewModel<GeneralConsentViewModel>
{
    private readonly IFittingCountryService _fittingCountryService;
    private readonly IConsentNavigationService _consentNavigationService;
    private readonly ILocalizationService _localizationService;
    private IEnumerable<IsoCountry> _countries;
    private IsoCountry _selectedCountry;
    private Func<Task> _onFittingCountrySelected;

    public GeneralConsentViewModel(ILogger<GeneralConsentViewModel> logger, IFittingCountryService fittingCountryService,
        IConsentManagementService consentManagementService, IConsentNavigationService consentNavigationService, ILocalizationService localizationService)
        : base(logger)
    {
        _fittingCountryService = fittingCountryService;
        _consentNavigationService = consentNavigationService;
        _localizationService = localizationService;
        TermsAndConditionsCommand = new AsyncCommand(_ => consentManagementService.ShowTermsAndConditions());
        OperationalContinueCommand = new AsyncCommand(_ => Continue(), _ => SelectedCountry != null);
    }

    public string WelcomeToAppText => _localizationService.GetLocalizedString(nameof(WelcomeToAppText));

    public string AppUseText => _localizationService.GetLocalizedString(nameof(AppUseText));

    public IEnumerable<IsoCountry> Countries
    {
        get => _countries;
        set => SetProperty(ref _countries, value);
    }

    public IsoCountry SelectedCountry
    {
        get => _selectedCountry;
        set
        {
            if (SetProperty(ref _selectedCountry, value))
            {
                OperationalContinueCommand.NotifyCanExecuteChanged();
            }
        }
    }

    public IAsyncCommand TermsAndConditionsCommand { get; }

    public AsyncCommand OperationalContinueCommand { get; }

    /// <summary>
    /// Offers every country, the saved fitting country chosen. Coming back to the page, without
    /// parameters, keeps what it shows.
    /// </summary>
    public override async Task OnNavigatedTo(INavigationParameters parameters)
    {
        if (parameters == null)
        {
            return;
        }

        parameters.TryGetValue(StringConstants.OnFittingCountrySelected, out _onFittingCountrySelected);
        Countries = (await _fittingCountryService.GetAllCountries()).ToList();
        var fittingCountry = await _fittingCountryService.GetFittingCountry();
        SelectedCountry = Countries.FirstOrDefault(country => country.Alpha2Code == fittingCountry?.Alpha2Code);
    }

    private async Task Continue()
    {
        await _fittingCountryService.SaveFittingCountry(SelectedCountry);
        if (_onFittingCountrySelected != null)
        {
            await _onFittingCountrySelected();
        }
        else
        {
            await _consentNavigationService.CompleteConsentAsync(ConsentStatus.Consented);
        }
    }
}
