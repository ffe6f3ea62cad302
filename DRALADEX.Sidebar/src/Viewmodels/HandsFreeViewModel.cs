/*
 * Backs a screen that lets the user pick one of two hands-free modes and switch the hearing system
 * to it. On construction it asks the hands-free service for the current state without awaiting it,
 * then builds the two localized mode entries and marks the one matching that state as active.
 * Picking an entry either goes back (same mode), shows an ongoing-call dialog (streaming active),
 * or sets the new state, moves the active flag, records a tracking event and goes back. While the
 * page is navigated to, it listens for connection changes and goes back once the connection is
 * anything other than Connected.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Component.Benchmark;
using Component.Command;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Enums;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Localization;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.DataTracking;

namespace DRALADEX.Sidebar.Viewmodels;

public class HandsFreeViewModel : ObservableObject, INavigableTo, INavigableFrom
{
    /// <summary>
    /// Image names passed to the mode entries and reused as the help dialog icon.
    /// </summary>
    private const string HandsFreeActive = "handsfreeactive";
    private const string HandsFreeSpeakerOnly = "handsfreespeakeronly";
    private readonly ILocalizationService _localizationService;
    private readonly INavigationService _navigationService;
    private readonly INotificationHelperGlue _notificationHelperGlue;
    private readonly IUiThreadService _uiThreadService;
    private readonly IHandsFreeService _handsFreeService;
    private readonly IConnectionStateProvider _connectionStateProvider;
    private readonly ITrackingEventDataService _trackingEventDataService;
    private readonly ILogger<HandsFreeViewModel> _logger;
    /// <summary>
    /// Set on the first non-Connected event so later events do not trigger a second back
    /// navigation.
    /// </summary>
    private bool _isNavigated;
    private HandsFreeModel _selectedHandsFreeMode;
    /// <summary>
    /// Null until the service answers, and stays null if that call throws; then no entry is marked
    /// active.
    /// </summary>
    private HandsFreeState? _currentHandsFreeState;

    public HandsFreeModel SelectedHandsFreeMode
    {
        get => _selectedHandsFreeMode;
        set => SetProperty(ref _selectedHandsFreeMode, value);
    }

    /// <summary>
    /// Null until initialization finishes; the private setter raises no notification, so the
    /// initializer raises it by hand.
    /// </summary>
    public ObservableCollection<HandsFreeModel> HandsFreeModeList { get; private set; }

    public ICommand SelectionChanged { get; }

    public HandsFreeViewModel(ILocalizationService localizationService,
                              INavigationService navigationService,
                              INotificationHelperGlue notificationHelperGlue,
                              IUiThreadService uiThreadService,
                              IHandsFreeService handsFreeService,
                              IConnectionStateProvider connectionStateProvider,
                              ITrackingEventDataService trackingEventDataService,
                              ILogger<HandsFreeViewModel> logger)
    {
        _localizationService = localizationService;
        _navigationService = navigationService;
        _notificationHelperGlue = notificationHelperGlue;
        _uiThreadService = uiThreadService;
        _handsFreeService = handsFreeService;
        _connectionStateProvider = connectionStateProvider;
        _logger = logger;
        // The command ignores its parameter and reads SelectedHandsFreeMode, so the binding must
        // set the selection before executing it.
        SelectionChanged = new AsyncCommand(_ => OnSelectionChanged());
        // Not awaited, so the view first binds to a null list and picks it up when the
        // property-changed event fires.
        InitializeHandsFreeModesAsync().FireAndForgetSafeAsync();
        _trackingEventDataService = trackingEventDataService;
    }

    private async Task InitializeHandsFreeModesAsync()
    {
        try
        {
            // A failure here is only logged; the list is still built below, just with no active
            // entry.
            _currentHandsFreeState = await _handsFreeService.GetStateAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to get current HandsFree state.");
        }

        HandsFreeModeList = new ObservableCollection<HandsFreeModel>
        {
            GetHandsFreeModel(HandsFreeState.Active,
                              LocalizationKeys.HandsFreeActiveTitle,
                              LocalizationKeys.HandsFreeActiveInfo,
                              HandsFreeActive),
            GetHandsFreeModel(HandsFreeState.SpeakerOnly,
                              LocalizationKeys.HandsFreeSpeakerOnlyTitle,
                              LocalizationKeys.HandsFreeSpeakerOnlyInfo,
                              HandsFreeSpeakerOnly)
        };
        OnPropertyChanged(nameof(HandsFreeModeList));
    }

    private HandsFreeModel GetHandsFreeModel(HandsFreeState handsFreeState,
                                                string title,
                                                string info,
                                                string image)
    {
        // The last argument is the active flag; comparing with a null state yields false, so
        // neither entry is active.
        return new HandsFreeModel(handsFreeState,
                                  _localizationService.GetLocalizedString(title),
                                  _localizationService.GetLocalizedString(info),
                                  image,
                                  new AsyncCommand<HandsFreeModel>(OnHelpIconTapped),
                                  handsFreeState == _currentHandsFreeState);
    }

    private async Task OnHelpIconTapped(HandsFreeModel handsFreeModel)
    {
        // The help dialog reuses the entry's own description, title and image rather than separate
        // help text.
        var dialog = _notificationHelperGlue.CreateDialogBuilder()
                                            .WithMessage(handsFreeModel.Description)
                                            .WithTitle(handsFreeModel.Title)
                                            .WithIconName(handsFreeModel.Image)
                                            .Build();
        await _notificationHelperGlue.ShowConfirmDialog(dialog);
    }

    private async Task OnSelectionChanged()
    {
        // Guards against a null selection, for example after it is cleared at the end of this
        // method.
        if (SelectedHandsFreeMode is null)
        {
            return;
        }

        try
        {
            // Re-selecting the mode already active just leaves the page without calling the
            // service.
            if (SelectedHandsFreeMode.HandsFreeState == _currentHandsFreeState)
            {
                await _navigationService.GoBackAsync();
                return;
            }

            // The state is not changed during streaming; the user sees a dialog instead.
            if (await _handsFreeService.IsStreamingActiveAsync())
            {
                await ShowOngoingCallNotification();
                return;
            }

            // A false result leaves the flags untouched, keeps the page open and skips tracking.
            if (await _handsFreeService.SetStateAsync(SelectedHandsFreeMode.HandsFreeState))
            {
                SelectedHandsFreeMode.IsActive = true;
                // For example choosing SpeakerOnly sets that entry active and clears the Active
                // entry, keeping exactly one flag set.
                HandsFreeModeList.Where(x => x.HandsFreeState != SelectedHandsFreeMode.HandsFreeState)
                                 .ToList()
                                 .ForEach(x => { x.IsActive = false; });
                // The tracked value is the enum name of the newly chosen state.
                _trackingEventDataService.TrackingEventData(DataTrackingContext.General
                                                            , DataTrackingEventType.SettingChanged
                                                            , DataTrackingName.HandsFreeStateChange
                                                            , SelectedHandsFreeMode.HandsFreeState.ToString());
                await _navigationService.GoBackAsync();
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to get current HandsFree state.");
        }

        // The unchanged-mode and streaming paths return before this, so only a set attempt or a
        // caught exception clears the selection here.
        SelectedHandsFreeMode = null;
    }

    private async void OnConnectionStateChanged(object sender, ConnectionStateEventArgs e)
    {
        // Any state other than Connected, not only a full disconnect, causes the back navigation.
        if (e.ConnectionState != ConnectionState.Connected)
        {
            if (!_isNavigated)
            {
                _isNavigated = true;
                // The navigation is routed through the UI thread service instead of running on the
                // event's calling thread.
                await _uiThreadService.ExecuteOnUiThread(async () =>
                {
                    await _navigationService.GoBackAsync();
                });
            }
        }
    }

    private Task ShowOngoingCallNotification()
    {
        var dialog = _notificationHelperGlue.CreateDialogBuilder()
                                            .WithLocalizedMessage(LocalizationKeys.HandsFreeDuringCallErrorMessage)
                                            .WithLocalizedTitle(LocalizationKeys.HandsFreeDuringCallErrorTitle)
                                            .Build();
        // Returns the dialog task so the caller awaits it before leaving the selection handler.
        return _notificationHelperGlue.ShowConfirmDialog(dialog);
    }

    public Task OnNavigatedFrom(INavigationParameters parameters)
    {
        // Paired with the subscription on navigate-to so the handler only runs while this page is
        // shown.
        _connectionStateProvider.ConnectionStateChanged -= OnConnectionStateChanged;
        return Task.CompletedTask;
    }

    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        // Subscribed on every navigate-to; the matching navigate-from removes it again.
        _connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
        return Task.CompletedTask;
    }

    /// <summary>
    /// No work is needed before arrival; the subscription happens after navigation completes.
    /// </summary>
    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// No work is needed before leaving; cleanup happens in OnNavigatedFrom.
    /// </summary>
    public Task OnNavigatingFrom(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }
}
