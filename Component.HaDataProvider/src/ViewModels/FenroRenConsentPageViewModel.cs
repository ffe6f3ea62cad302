/*
 * Runs a consent page for sharing wearing time. It keeps three values: the on-screen toggle, the
 * stored value the consent exchange service last accepted, and a stored synced flag. Navigation
 * hooks subscribe to lifecycle, internet, Bluetooth adapter and connection events. Each
 * connectivity event clears errors, re-checks internet and Bluetooth, refreshes the banner and
 * retries the sync. Turning consent off first shows a confirmation popup: Confirm shares the new
 * value and Cancel restores the stored one. A failed share shows a ConsentSyncFailed banner and
 * puts the toggle back to the stored value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Consent.Services;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Exceptions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HaDataProvider.ViewModels;

public partial class FenroRenConsentPageViewModel : ObservableObject, INavigable
{
    private const double ToastMessageDisplayDuration = 5000;
    private readonly IConfigurationService _configurationService;
    private readonly ILocalizationService _localizationService;
    private readonly IPlatformService _platformService;
    private readonly IApplicationLaunchHelper _applicationLaunchHelper;
    /// <summary>
    /// Optional. When it is null, no connection-state events are subscribed and only internet and
    /// adapter events trigger syncs.
    /// </summary>
    private readonly IConnectionStateProvider? _connectionStateProvider;
    private readonly IConsentDataExchangeService _consentDataExchangeService;
    private readonly IPopupNavigationService _popupNavigationService;
    private readonly IErrorService _errorService;
    /// <summary>
    /// Resolved only on Android and otherwise left null. GoToSetting returns before using it on
    /// other platforms.
    /// </summary>
    private readonly ISettingPageService? _settingPageService;
    private readonly IToastMessageService _toastMessageService;
    /// <summary>
    /// Holds the toggle state. The ConsentGrantedForFenroRen setting holds the last value the
    /// service accepted.
    /// </summary>
    private bool _isConsentGranted;
    private readonly IInternetConnectivityWatchdog _internetConnectivityWatchdog;
    private readonly IAdapter _bleAdapter;
    private readonly IApplicationLifecycle _applicationLifecycle;
    /// <summary>
    /// True from ShowConfirmationPopup until Confirm or Cancel. While it is set,
    /// SyncConsentWithFenroRen does nothing, and leaving the page or going to the background
    /// cancels the popup.
    /// </summary>
    private bool _isConfirmationPopupVisible;
    private readonly ILogger<FenroRenConsentPageViewModel> _logger;
    /// <summary>
    /// Updated only when the error service reports an error. When the banner is hidden, the last
    /// value stays, and GoToSetting switches on it.
    /// </summary>
    [ObservableProperty] private ErrorDefinition _errorDefinition;
    [ObservableProperty] private string _infoMessage;
    [ObservableProperty] private bool _isActionButtonVisible;
    [ObservableProperty] private bool _isMessageSectionVisible;
    [ObservableProperty] private string _messageText;

    public FenroRenConsentPageViewModel(
        IConfigurationService configurationService,
        ILocalizationService localizationService,
        IConsentDataExchangeService consentDataExchangeService,
        IPopupNavigationService popupNavigationService,
        IErrorService errorService,
        IInternetConnectivityWatchdog internetConnectivityWatchdog,
        IAdapter bleAdapter,
        IPlatformService platformService,
        IApplicationLifecycle applicationLifecycle,
        IApplicationLaunchHelper applicationLaunchHelper,
        IConnectionStateProvider? connectionStateProvider,
        ILogger<FenroRenConsentPageViewModel> logger,
        IToastMessageService toastMessageService)
    {
        _configurationService = configurationService;
        _localizationService = localizationService;
        _platformService = platformService;
        _applicationLaunchHelper = applicationLaunchHelper;
        _connectionStateProvider = connectionStateProvider;
        _consentDataExchangeService = consentDataExchangeService;
        _popupNavigationService = popupNavigationService;
        _errorService = errorService;
        _internetConnectivityWatchdog = internetConnectivityWatchdog;
        _bleAdapter = bleAdapter;
        _applicationLifecycle = applicationLifecycle;
        _toastMessageService = toastMessageService;
        // Only Android gets the banner action button and a settings page service, resolved from
        // the static service provider rather than injected.
        if (_platformService.IsAndroid())
        {
            IsActionButtonVisible = true;
            _settingPageService = Startup.ServiceProvider.GetService<ISettingPageService>();
        }

        _logger = logger;
    }

    /// <summary>
    /// True means the stored consent value has been shared with the service, so
    /// SyncConsentWithFenroRen has nothing pending.
    /// </summary>
    public async Task<bool> GetIsConsentSynced()
    {
        return await _configurationService.GetConfiguration<bool>(ConfigurationKeys.ConsentSyncedWithFenroRen);
    }

    public void SetIsConsentSynced(bool value)
    {
        _configurationService.SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, value);
    }

    public bool IsConsentGranted
    {
        get => _isConsentGranted;
        set
        {
            // SetProperty returns true only on a real change, so a change marks the consent
            // unsynced. Writing the same value marks it synced. Example: true to false gives
            // SetProperty true and stores synced = false.
            SetIsConsentSynced(!SetProperty(ref _isConsentGranted, value));
            SetConsentInfoMessage();
            // Turning consent off defers the share. ShowConfirmationPopup sets the popup flag
            // before its first await, so no sync can slip in before Confirm.
            if (!value)
            {
                ShowConfirmationPopup().SafeFireAndForget();
                return;
            }

            // Turning consent on shares at once and shows the success toast if the share works.
            SyncConsentWithFenroRen(true).SafeFireAndForget();
        }
    }

    /// <summary>
    /// Async void event handler, so exceptions are not returned to the raiser. After the
    /// prerequisites are re-checked, the sync is tried only on Connected, and the banner state can
    /// still block it there.
    /// </summary>
    private async void OnBluetoothConnectivityStateChanged(object? sender, ConnectionStateEventArgs e)
    {
        _errorService.Reset();
        await CheckAndHandlePrerequisite();
        if (e.ConnectionState == ConnectionState.Connected)
        {
            SyncConsentWithFenroRen().SafeFireAndForget();
        }
    }

    private async void HandleAdapterStateChange(object? sender, AdapterState e)
    {
        _errorService.Reset();
        await CheckAndHandlePrerequisite();
        if (e == AdapterState.On)
        {
            SyncConsentWithFenroRen().SafeFireAndForget();
        }
    }

    private async void OnInternetConnectivityChanged(object? sender, InternetConnectivityState e)
    {
        _errorService.Reset();
        await CheckAndHandlePrerequisite();
        if (e == InternetConnectivityState.Connected)
        {
            SyncConsentWithFenroRen().SafeFireAndForget();
        }
    }

    [RelayCommand]
    private async Task NavigateToFenroRen()
    {
        await _applicationLaunchHelper.LaunchFenroRenOfficialAsync();
    }

    /// <summary>
    /// Reruns the full Initialize sequence, which reloads the toggle from storage and retries the
    /// sync.
    /// </summary>
    [RelayCommand]
    private async Task RefreshPage()
    {
        await Initialize();
    }

    /// <summary>
    /// Acts on the banner's current ErrorDefinition. Off Android, the button only retries the sync.
    /// </summary>
    [RelayCommand]
    private Task GoToSetting()
    {
        if (!_platformService.IsAndroid())
        {
            SyncConsentWithFenroRen().SafeFireAndForget();
            return Task.CompletedTask;
        }

        switch (ErrorDefinition)
        {
            case ErrorDefinition.InternetOff:
                _settingPageService.OpenInternetSettingPage();
                break;
            case ErrorDefinition.BluetoothOff:
                _settingPageService.OpenBluetoothSettingPage();
                break;
            // Retries without the success toast, and does so only while ConsentSyncFailed is the
            // current error.
            case ErrorDefinition.ConsentSyncFailed:
                SyncConsentWithFenroRen().SafeFireAndForget();
                break;
            case ErrorDefinition.SomethingWentWrong:
                break;
        }

        return Task.CompletedTask;
    }

    [RelayCommand]
    private async Task Confirm()
    {
        await _popupNavigationService.RemovePopupAsync();
        _isConfirmationPopupVisible = false;
        await SyncConsentWithFenroRen(true);
    }

    [RelayCommand]
    private async Task RetryConsentSync()
    {
        await _popupNavigationService.RemovePopupAsync();
        await SyncConsentWithFenroRen(true);
    }

    [RelayCommand]
    private async Task Cancel()
    {
        // Restores the toggle through SetProperty instead of the IsConsentGranted setter. This
        // avoids changing the synced flag, reopening the popup or starting a sync.
        var consentValue = await GetAssumedRemoteConsent();
        SetProperty(ref _isConsentGranted, consentValue, nameof(IsConsentGranted));
        SetConsentInfoMessage();
        _isConfirmationPopupVisible = false;
        await _popupNavigationService.RemovePopupAsync();
    }

    /// <summary>
    /// The flag is set synchronously, before the await, so that SyncConsentWithFenroRen calls made
    /// while the popup opens are already blocked.
    /// </summary>
    private async Task ShowConfirmationPopup()
    {
        _isConfirmationPopupVisible = true;
        await _popupNavigationService.ShowPopupAsync(NavigationConstants.FenroRenWearingTimeConfirmationPopup, this, true);
    }

    /// <summary>
    /// Written only after ShareConsentDataAsync completes without a ConsentNotSetException.
    /// </summary>
    public async Task SetAssumedRemoteConsent(bool assumedRemoteConsent)
    {
        await _configurationService.SetConfiguration(
            ConfigurationKeys.ConsentGrantedForFenroRen,
            assumedRemoteConsent
        );
    }

    public async Task<bool> GetAssumedRemoteConsent()
    {
        return await _configurationService.GetConfiguration<bool>(ConfigurationKeys.ConsentGrantedForFenroRen);
    }

    /// <summary>
    /// Clears the banner, then shares the current toggle. Success marks the consent synced, stores
    /// the toggle as the accepted value and returns true. A ConsentNotSetException shows the
    /// failure banner, keeps the consent unsynced, reverts the toggle and returns false. Other
    /// exceptions propagate to the caller.
    /// </summary>
    private async Task<bool> SaveConsent()
    {
        ResetBannerInfo();
        try
        {
            await _consentDataExchangeService.ShareConsentDataAsync(IsConsentGranted);
            SetIsConsentSynced(true);
            await SetAssumedRemoteConsent(IsConsentGranted);
            LogConsentStatus(true, true);
            return true;
        }
        catch (ConsentNotSetException exception)
        {
            HandleConsentSyncFailure();
            SetIsConsentSynced(false);
            var consent = await GetAssumedRemoteConsent();
            // Example: stored false, the user turns consent on, and the share fails. The toggle
            // returns to false with synced still false, so the next sync trigger shares false.
            SetProperty(ref _isConsentGranted, consent, nameof(IsConsentGranted));
            SetConsentInfoMessage();
            LogConsentError(exception, consent, false);
        }

        return false;
    }

    private void LogConsentStatus(bool remoteConsent, bool synced)
    {
        _logger.LogInformation(
            "[HaDataProvider] - ConsentSync Status: AssumedRemoteConsent - {RemoteConsent} , IsConsentGranted - {IsConsentGranted} , IsConsentSynced - {Synced}",
            remoteConsent, IsConsentGranted, synced);
    }

    private void LogConsentTry(bool canSync, bool synced)
    {
        _logger.LogInformation(
            "[HaDataProvider] - Trying to sync consent status : ConsentSyncedWithFenroRen - {Synced} , CanSyncConsent - {CanSync} , IsConsentGranted - {IsConsentGranted}",
            synced, canSync, IsConsentGranted);
    }

    private void LogConsentInitialization(bool remoteConsent, bool synced)
    {
        _logger.LogInformation(
            "[HaDataProvider] - Initialize: AssumedRemoteConsent - {RemoteConsent}, IsConsentGranted - {IsConsentGranted}, IsConsentSynced - {Synced}",
            remoteConsent, IsConsentGranted, synced);
    }

    private void LogConsentError(Exception exception, bool remoteConsent, bool synced)
    {
        _logger.LogError(exception,
            "[HaDataProvider] - ConsentSync Status: AssumedRemoteConsent - {RemoteConsent}, IsConsentGranted - {IsConsentGranted}, IsConsentSynced - {Synced}",
            remoteConsent, IsConsentGranted, synced);
    }

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public async Task OnNavigatedTo(INavigationParameters parameters)
    {
        // Removing before adding keeps repeated navigations from attaching the handler twice.
        _applicationLifecycle.LifecycleStateChanged -= OnLifecycleStateChanged;
        _applicationLifecycle.LifecycleStateChanged += OnLifecycleStateChanged;
        // Only the shown page follows connectivity, so a page left earlier never syncs its own
        // stale choice.
        UnsubscribeFromConnectivity();
        _internetConnectivityWatchdog.InternetConnectivityChanged += OnInternetConnectivityChanged;
        _bleAdapter.AdapterStateChanged += HandleAdapterStateChange;
        if (_connectionStateProvider != null)
        {
            _connectionStateProvider.ConnectionStateChanged += OnBluetoothConnectivityStateChanged;
        }

        await Initialize();
    }

    public Task OnNavigatingFrom(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public async Task OnNavigatedFrom(INavigationParameters parameters)
    {
        _applicationLifecycle.LifecycleStateChanged -= OnLifecycleStateChanged;
        UnsubscribeFromConnectivity();
        // Leaving with the popup open undoes the unconfirmed switch-off, so the stored value stays
        // in effect.
        if (_isConfirmationPopupVisible)
        {
            await Cancel();
        }
    }

    private void UnsubscribeFromConnectivity()
    {
        _internetConnectivityWatchdog.InternetConnectivityChanged -= OnInternetConnectivityChanged;
        _bleAdapter.AdapterStateChanged -= HandleAdapterStateChange;
        if (_connectionStateProvider != null)
        {
            _connectionStateProvider.ConnectionStateChanged -= OnBluetoothConnectivityStateChanged;
        }
    }

    /// <summary>
    /// Order matters. The prerequisite check sets the banner that CanSyncConsent later reads, and
    /// the toggle is loaded before the sync attempt so that the stored value is what gets shared.
    /// </summary>
    private async Task Initialize()
    {
        _errorService.Reset();
        await CheckAndHandlePrerequisite();
        var consent = await GetAssumedRemoteConsent();
        SetProperty(ref _isConsentGranted, consent, nameof(IsConsentGranted));
        // SetProperty raises PropertyChanged only on a change, so this call refreshes the view
        // even when the stored value equals the field.
        OnPropertyChanged(nameof(IsConsentGranted));
        SetConsentInfoMessage();
        var synced = await GetIsConsentSynced();
        LogConsentInitialization(consent, synced);
        SyncConsentWithFenroRen().SafeFireAndForget();
    }

    /// <summary>
    /// Async void handler. Resuming reloads everything. Going to the background with the popup open
    /// cancels it, as leaving the page does.
    /// </summary>
    private async void OnLifecycleStateChanged(object? sender, LifecycleState lifecycleState)
    {
        if (lifecycleState == LifecycleState.ResumedFromBackground)
        {
            await Initialize();
        }

        if (lifecycleState == LifecycleState.GoingToBackground && _isConfirmationPopupVisible)
        {
            await Cancel();
        }
    }

    /// <summary>
    /// Only toggle changes, Confirm and RetryConsentSync pass true, so the toast appears for user
    /// actions and not for automatic retries.
    /// </summary>
    private async Task SyncConsentWithFenroRen(bool shouldShowSyncSuccess = false)
    {
        var synced = await GetIsConsentSynced();
        var canSyncConsent = CanSyncConsent();
        LogConsentTry(canSyncConsent, synced);
        // A stored synced flag means nothing is pending. Any banner other than ConsentSyncFailed
        // blocks the attempt, and an open confirmation popup defers it until Confirm.
        if (synced || !canSyncConsent || _isConfirmationPopupVisible)
        {
            return;
        }

        var isSuccess = await SaveConsent();
        if (shouldShowSyncSuccess && isSuccess)
        {
            await ShowSyncSuccess();
        }
    }

    private Task ShowSyncSuccess()
    {
        // Reads the toggle after SaveConsent, which has just stored it, so the message matches
        // what was shared.
        var message = IsConsentGranted
            ? _localizationService.GetLocalizedString(MessageKeys.ShareWearingTimeThankYouMessage)
            : _localizationService.GetLocalizedString(MessageKeys.ShareWearingTimeOffMessage);
        return _toastMessageService.ShowToastMessage(message,
            ColorKeys.ToastBackgroundColor.DefaultColor,
            ColorKeys.TertiaryTextColor.DefaultColor,
            ToastMessageDisplayDuration);
    }

    private void SetConsentInfoMessage()
    {
        // Reads the field directly, so it reflects values set through SetProperty as well as
        // through the setter.
        InfoMessage = _isConsentGranted
            ? _localizationService.GetLocalizedString(MessageKeys.ShareWearingTimeInfoOn)
            : _localizationService.GetLocalizedString(MessageKeys.ShareWearingTimeInfoOff);
    }

    private async Task CheckAndHandlePrerequisite()
    {
        await CheckPrerequisiteAndSetErrorAsync();
        SetupMessageBanner();
    }

    private void HandleConsentSyncFailure()
    {
        _errorService.SetErrorMessage(ErrorDefinition.ConsentSyncFailed);
        SetupMessageBanner();
    }

    private void ResetBannerInfo()
    {
        _errorService.Reset();
        SetupMessageBanner();
    }

    private async Task CheckPrerequisiteAndSetErrorAsync()
    {
        // Internet is checked first. When it is offline, only InternetOff is recorded and
        // Bluetooth is not queried.
        var isInternetConnected = await _internetConnectivityWatchdog.IsInternetConnected();
        if (!isInternetConnected)
        {
            _errorService.SetErrorMessage(ErrorDefinition.InternetOff);
            return;
        }

        var isBluetoothTurnOn = false;
        try
        {
            // The token cancels after 5000 milliseconds, which bounds how long the adapter query
            // can hang.
            var checkTimeoutSource = new CancellationTokenSource(5000);
            isBluetoothTurnOn = await _bleAdapter.IsBluetoothTurnedOnAsync(checkTimeoutSource.Token);
        }
        catch (InvalidAdapterStateException ex)
        {
            // An invalid adapter state leaves isBluetoothTurnOn false, so it is reported as
            // BluetoothOff.
            _logger.LogError(ex, "Exception at: {MethodName}", nameof(CheckPrerequisiteAndSetErrorAsync));
        }
        catch (OperationCanceledException ex)
        {
            // A query that exceeds the timeout is logged and then treated as Bluetooth off.
            _logger.LogError(ex, "Exception at: {MethodName}", nameof(CheckPrerequisiteAndSetErrorAsync));
        }

        if (!isBluetoothTurnOn)
        {
            _errorService.SetErrorMessage(ErrorDefinition.BluetoothOff);
        }
    }

    private void SetupMessageBanner()
    {
        // Shows the error service's current error, or hides the banner when there is none. The
        // text and definition are not cleared on hide.
        var errorMessage = _errorService.GetErrorMessage();
        if (errorMessage != null)
        {
            IsMessageSectionVisible = true;
            MessageText = errorMessage.ErrorText;
            ErrorDefinition = errorMessage.ErrorDefinition;
        }
        else
        {
            IsMessageSectionVisible = false;
        }
    }

    private bool CanSyncConsent()
    {
        var errorMessage = _errorService.GetErrorMessage();
        // Any error other than a failed sync blocks syncing. For example, BluetoothOff or
        // InternetOff returns false, while ConsentSyncFailed lets the retry through.
        return errorMessage == null ||
               errorMessage.ErrorDefinition == ErrorDefinition.ConsentSyncFailed;
    }
}
