using System;
using System.Threading.Tasks;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Exceptions;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Consent.Repositories;
using Component.Consent.ViewModels;
using Component.Contracts;
using Component.Core.Navigation;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Consent.Services;

/// <summary>
/// Operational and data-collection consent per feature: the stored status, the consent pages that
/// ask the user, and whether data may be collected.
/// </summary>
internal class ConsentService : BaseConsentService, IConsentService
{
    private static readonly Contracts.Models.ConfigurationKey<string> ConsentedUpidKey = new("Component.Consent.ConsentService", "ConsentedUpid");
    private readonly ConfigurationRepository _configurationRepository;
    private readonly IFittingCountryService _fittingCountryService;
    private readonly IInternetConnectivityWatchdog _internetConnectivityWatchdog;
    private readonly IPopupNavigationService _popupNavigationService;
    private readonly ILocalizationService _localizationService;
    private readonly IConfigurationService _configurationService;
    private readonly IServiceProvider _serviceProvider;

    public ConsentService(INavigationService navigationService, IConsentTextService consentTextService,
        IConsentStatusService consentStatusService, IConsentNavigationService consentNavigationService,
        ConfigurationRepository configurationRepository, IFittingCountryService fittingCountryService,
        IInternetConnectivityWatchdog internetConnectivityWatchdog, IPopupNavigationService popupNavigationService,
        ILocalizationService localizationService, IConfigurationService configurationService, IServiceProvider serviceProvider)
        : base(navigationService, consentTextService, consentStatusService, consentNavigationService)
    {
        _configurationRepository = configurationRepository;
        _fittingCountryService = fittingCountryService;
        _internetConnectivityWatchdog = internetConnectivityWatchdog;
        _popupNavigationService = popupNavigationService;
        _localizationService = localizationService;
        _configurationService = configurationService;
        _serviceProvider = serviceProvider;
    }

    public event EventHandler<ConsentStatusChangedEventArgs> ConsentStatusChanged;

    public event EventHandler<ConsentStatusChangedEventArgs> DataCollectionConsentStatusChanged;

    public async Task<bool> IsConsentRequired(string featureKey)
    {
        var configuration = await _configurationRepository.Get(featureKey);
        return configuration.IsOperationalConsentMandatory && await GetConsentStatus(featureKey) != ConsentStatus.Consented;
    }

    public Task<ConsentStatus> GetConsentStatus(string featureKey) => ConsentStatusService.GetOperationalConsentStatus(featureKey);

    public async Task UpdateConsent(string featureKey, ConsentStatus consentStatus)
    {
        var oldStatus = await GetConsentStatus(featureKey);
        await ConsentStatusService.SetOperationalConsentStatus(featureKey, consentStatus);
        RaiseIfChanged(ConsentStatusChanged, featureKey, oldStatus, consentStatus);
    }

    public async Task<ConsentStatus> RequestConsentFromUser(string featureKey)
    {
        var status = await GetConsentStatus(featureKey);
        return status == ConsentStatus.Consented ? status : await ForceRequestConsentFromUser(featureKey);
    }

    public async Task<ConsentStatus> ForceRequestConsentFromUser(string featureKey)
    {
        var configuration = await _configurationRepository.Get(featureKey);
        var status = await AskUser(configuration.UiInfo.NavigationKey, featureKey);
        await UpdateConsent(featureKey, status);
        return status;
    }

    public async Task<ConsentStatus> RequestDataCollectionConsentFromUser(string featureKey)
    {
        var status = await GetDataCollectionConsentStatus(featureKey);
        return status == ConsentStatus.Consented ? status : await ForceRequestDataCollectionConsentFromUser(featureKey);
    }

    /// <summary>
    /// Needs operational consent, a connection and a fitting country that allows data collection.
    /// </summary>
    public async Task<ConsentStatus> ForceRequestDataCollectionConsentFromUser(string featureKey)
    {
        var configuration = await _configurationRepository.Get(featureKey);
        if (await GetConsentStatus(featureKey) != ConsentStatus.Consented)
        {
            throw new OperationalConsentNotConsentedException(featureKey);
        }

        if (!await _internetConnectivityWatchdog.IsInternetConnected())
        {
            throw new InternetNotConnectedException(featureKey);
        }

        var fittingCountry = await _fittingCountryService.GetFittingCountry();
        if (await _fittingCountryService.IsCountryBlacklisted(fittingCountry))
        {
            await UpdateDataCollectionConsent(featureKey, ConsentStatus.Blacklisted);
            throw new FittingCountryBlacklistedDataCollectionException(featureKey, fittingCountry.EnglishShortName);
        }

        var status = await AskUser(configuration.UiInfo.DataCollectionNavigationKey, featureKey);
        await UpdateDataCollectionConsent(featureKey, status);
        return status;
    }

    public Task<ConsentStatus> GetDataCollectionConsentStatus(string featureKey) => ConsentStatusService.GetDataCollectionConsentStatus(featureKey);

    /// <summary>
    /// A consent keeps the text the user agreed to; any other status drops it.
    /// </summary>
    public async Task UpdateDataCollectionConsent(string featureKey, ConsentStatus consentStatus)
    {
        var oldStatus = await GetDataCollectionConsentStatus(featureKey);
        if (consentStatus == ConsentStatus.Consented)
        {
            var culture = await ConsentTextService.GetUserSelectedCulture();
            var consentedText = await ConsentTextService.GetDataCollectionConsentText(featureKey, culture);
            if (consentedText != null)
            {
                await ConsentTextService.SaveConsentedDataCollectionText(featureKey, consentedText);
            }
        }
        else
        {
            await ConsentTextService.ClearConsentedDataCollectionText(featureKey);
        }

        await ConsentStatusService.SetDataCollectionConsentStatus(featureKey, consentStatus);
        RaiseIfChanged(DataCollectionConsentStatusChanged, featureKey, oldStatus, consentStatus);
    }

    public Task ShowDataCollectionConsentNotification(string featureKey)
    {
        var viewModel = new DataCollectionConsentPopUpViewModel(_popupNavigationService, this, featureKey,
            _localizationService.GetLocalizedString("DataCollection_Notification_Text"));
        return _popupNavigationService.ShowPopupAsync(ViewPaths.DataCollectionConsentPopUp, viewModel);
    }

    public async Task<bool> IsDataCollectionAllowed(string featureKey)
    {
        if (await GetConsentStatus(featureKey) != ConsentStatus.Consented ||
            await GetDataCollectionConsentStatus(featureKey) != ConsentStatus.Consented)
        {
            return false;
        }

        return await _fittingCountryService.IsDataCollectionAllowed(await _fittingCountryService.GetFittingCountry()) == true;
    }

    public async Task ResetAllConsentStatus()
    {
        foreach (var featureKey in _configurationRepository.FeatureKeys)
        {
            await UpdateDataCollectionConsent(featureKey, ConsentStatus.NotRequested);
            await UpdateConsent(featureKey, ConsentStatus.NotRequested);
        }
    }

    /// <summary>
    /// Remembers the hearing-aid wearer's UPID under which data collection was consented.
    /// </summary>
    public async Task SetConsentedUpid()
    {
        var upid = await _serviceProvider.GetRequiredService<IUpidService>().GetUniquePatientId();
        await _configurationService.SetConfiguration(ConsentedUpidKey, upid);
    }

    /// <summary>
    /// Another wearer's UPID voids every data-collection consent given so far.
    /// </summary>
    public async Task ResetConsentForInvalidUpid()
    {
        var consentedUpid = await _configurationService.GetConfiguration(ConsentedUpidKey);
        var upid = await _serviceProvider.GetRequiredService<IUpidService>().GetUniquePatientId();
        if (consentedUpid == null || consentedUpid == upid)
        {
            return;
        }

        foreach (var featureKey in _configurationRepository.FeatureKeys)
        {
            if (await GetDataCollectionConsentStatus(featureKey) == ConsentStatus.Consented)
            {
                await UpdateDataCollectionConsent(featureKey, ConsentStatus.Revoked);
            }
        }
    }

    private async Task<ConsentStatus> AskUser(string viewPath, string featureKey)
    {
        var completion = new TaskCompletionSource<ConsentStatus>(TaskCreationOptions.RunContinuationsAsynchronously);
        void OnCompleted(object sender, ConsentRequestCompletedEventArgs e) => completion.TrySetResult(e.ConsentStatus);

        ConsentNavigationService.ConsentRequestCompleted += OnCompleted;
        try
        {
            var parameters = new NavigationParameters();
            parameters.Add(StringConstants.FeatureKey, featureKey);
            await ConsentNavigationService.NavigateAsync(viewPath, parameters);
            return await completion.Task;
        }
        finally
        {
            ConsentNavigationService.ConsentRequestCompleted -= OnCompleted;
        }
    }

    private void RaiseIfChanged(EventHandler<ConsentStatusChangedEventArgs> handler, string featureKey, ConsentStatus oldStatus, ConsentStatus newStatus)
    {
        if (oldStatus != newStatus)
        {
            handler?.Invoke(this, new ConsentStatusChangedEventArgs(featureKey) { OldConsentStatus = oldStatus, NewConsentStatus = newStatus });
        }
    }
}
