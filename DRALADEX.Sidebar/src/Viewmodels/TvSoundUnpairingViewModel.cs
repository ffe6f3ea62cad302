/*
 * Shows the TV sound devices paired with the hearing system and lets the user unpair one. Arriving
 * on the page starts a background load behind a loading indicator, then reports the paired count
 * to the tracking service. If loading fails with AppBaseException, a dialog offers to retry or go
 * back. Tapping a device opens a dialog whose cancel-slot button, labelled as unpair, runs
 * PerformUnpair. PerformUnpair reloads the list or offers a retry. In these dialogs the main
 * action sits on the cancel slot, and the confirm slot is labelled Cancel.
 */
using System.Collections.ObjectModel;
using Component.Command;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Benchmark;
using Component.Contracts.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Localization;
using DRALADEX.Sidebar.Models;
using RENBEVIA.Foundation.Acoustic.Abstractions.Exceptions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.General;
using RENBEVIA.Foundation.Logger;
using DRALADEX.Sidebar.Models.DataTracking;


namespace DRALADEX.Sidebar.Viewmodels;

/// <summary>
/// View model for TV Sound Unpairing screen
/// </summary>
public class TvSoundUnpairingViewModel : ObservableObject, INavigableTo
{
    #region Private Variables

    private readonly ITvSoundService _tvSoundService;
    private readonly INativeActivityIndicatorGlue _nativeActivityIndicatorGlue;
    private readonly ILocalizationService _localizationService;
    private readonly INotificationHelperGlue _notificationHelperGlue;
    private readonly INavigationService _navigationService;
    private readonly ITrackingEventDataService _trackingEventDataService;

    /// <summary>
    /// The same collection instance is cleared and refilled, so bindings see item changes rather
    /// than a new list.
    /// </summary>
    private ObservableCollection<TvSoundDevice> _pairedTvSoundDeviceList;
    /// <summary>
    /// Set only after a successful fetch; a failed fetch leaves the last value.
    /// </summary>
    private bool _isNoDevicePaired;

    #endregion

    #region Public Variables

    public ObservableCollection<TvSoundDevice>? PairedTvSoundDeviceList
    {
        get
        {
            return _pairedTvSoundDeviceList;
        }
        set
        {
            SetProperty(ref _pairedTvSoundDeviceList, value);
        }
    }

    /// <summary>
    /// The Settings item click action command
    /// </summary>
    public IAsyncCommand<TvSoundDevice> ItemTappedCommand { get; }

    /// <summary>
    /// Is PairedTvSoundDeviceList is null or empty
    /// </summary>
    public bool IsNoDevicePaired
    {
        get { return _isNoDevicePaired; }
        set { SetProperty(ref _isNoDevicePaired, value); }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor for TvSoundUnpairingViewModel class
    /// </summary>
    public TvSoundUnpairingViewModel(ITvSoundService tvSoundService, INativeActivityIndicatorGlue nativeActivityIndicatorGlue,
        ILocalizationService localizationService, INotificationHelperGlue notificationHelperGlue, INavigationService navigationService, ITrackingEventDataService trackingEventDataService)
    {
        _tvSoundService = tvSoundService;
        _nativeActivityIndicatorGlue = nativeActivityIndicatorGlue;
        _localizationService = localizationService;
        _notificationHelperGlue = notificationHelperGlue;
        _navigationService = navigationService;
        // Each tap opens the unpair confirmation dialog for that device.
        ItemTappedCommand = new AsyncCommand<TvSoundDevice>(ShowUnpairTvSoundDeviceDialog);
        // Created here so the Clear and Add calls in FetchPairedTvSoundDeviceList always have a
        // collection.
        PairedTvSoundDeviceList = new ObservableCollection<TvSoundDevice>();
        _trackingEventDataService = trackingEventDataService;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// On Navigated To 
    /// </summary>
    /// <param name="parameters"></param>
    public Task OnNavigatedTo(INavigationParameters? parameters)
    {
        // Loading runs in the background, and navigation completes at once.
        TaskExtension.FireAndForgetSafeAsync(InitializeTvSoundList());
        return Task.CompletedTask;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Initialize Tv Sound List and display depending on paired or Failure occur.
    /// </summary>
    private async Task InitializeTvSoundList()
    {
        var loading  = _localizationService.GetLocalizedString(LocalizationKeys.TvSoundLoadingText);
        // The indicator is dismissed at the end of this method, and earlier on the failure path.
        _nativeActivityIndicatorGlue.ShowLoadingView(loading);
        await FetchPairedTvSoundDeviceList();

        // Reports the count after the fetch; if the fetch threw, this is the number of devices
        // added before the exception, since the list was cleared first.
        _trackingEventDataService.TrackingEventData(
            context: DataTrackingContext.None,
            dataTrackingEventType: DataTrackingEventType.TvStreamer,
            dataTrackingName: DataTrackingName.TvStreamersBondedCount,
            dataTrackingValue: PairedTvSoundDeviceList.Count.ToString());

        _nativeActivityIndicatorGlue.DismissLoadingView();
    }

    /// <summary>
    /// Fetching list of already paired TvSoundDevices
    /// </summary>
    /// <returns></returns>
    private async Task FetchPairedTvSoundDeviceList()
    {
        try
        {
            // Clearing first keeps a retry or a reload after unpairing from duplicating entries.
            PairedTvSoundDeviceList.Clear();
            var tvStreamer = await _tvSoundService.GetPairedTvSoundDevices();

            foreach (var device in tvStreamer)
            {
                PairedTvSoundDeviceList.Add(new TvSoundDevice(device));
            }
            // Example: a fetch that returns no devices sets this to true.
            IsNoDevicePaired = PairedTvSoundDeviceList.Count == 0;
        }
        catch (AppBaseException)
        {
           // Only AppBaseException is handled here; other exceptions pass to the caller.
           await FetchTvSoundDeviceListFailed();
        }
    }

    /// <summary>
    /// Dialog to display failure when fetching list of already paired TvSoundDevices fail
    /// </summary>
    /// <returns></returns>
    private Task FetchTvSoundDeviceListFailed()
    {
        // Dismissed before the dialog is shown so the indicator does not cover it.
        _nativeActivityIndicatorGlue.DismissLoadingView();
        // The cancel slot, labelled TryAgain, runs the whole load again; the confirm slot,
        // labelled Cancel, goes back.
        var dialog = _notificationHelperGlue.CreateDialogBuilder()
            .WithLocalizedTitle(LocalizationKeys.TvSoundListFailureTitle)
            .WithLocalizedMessage(LocalizationKeys.TvSoundListFailureDesc)
            .WithLocalizedCancelButtonText(LocalizationKeys.TryAgain)
            .WithLocalizedConfirmButtonText(LocalizationKeys.Cancel)
            .WithCancelAction(async () => await InitializeTvSoundList())
            .WithConfirmAction(async () => await _navigationService.GoBackAsync())
            .WithVerticalLayout()
            .Build();
        return _notificationHelperGlue.ShowConfirmCancelInlineDialog(dialog);
    }

    /// <summary>
    /// Dialog to display unpair TvSound device information
    /// </summary>
    /// <param name="tvSound"></param>
    /// <returns></returns>
    private Task ShowUnpairTvSoundDeviceDialog(TvSoundDevice? tvSound)
    {
        // Uses tvSound.Name in the message. The cancel slot runs the unpair, and the confirm slot,
        // labelled Cancel, has no action set here.
        var dialog = _notificationHelperGlue.CreateDialogBuilder()
            .WithLocalizedTitle(LocalizationKeys.TvSoundUnpairTitle)
            .WithLocalizedMessage(LocalizationKeys.TvSoundUnpairText,tvSound.Name)
            .WithVerticalLayout()
            .WithLocalizedCancelButtonText(LocalizationKeys.TvSoundUnpairButtonText)
            .WithLocalizedConfirmButtonText(LocalizationKeys.Cancel)
            .WithCancelAction(async () => await PerformUnpair(tvSound))
            .Build();

        return _notificationHelperGlue.ShowConfirmCancelInlineDialog(dialog);
    }

    /// <summary>
    /// UnPairing TvSoundDevice and navigate to Success page
    /// </summary>
    /// <param name="tvSound"></param>
    /// <returns></returns>
    private async Task PerformUnpair(TvSoundDevice? tvSound)
    {
        try
        {
            var loading = _localizationService.GetLocalizedString(LocalizationKeys.TvSoundUnpairingText);
            _nativeActivityIndicatorGlue.ShowLoadingView(loading);
            // Unpairs by the device's underlying TvStreamer.
            await _tvSoundService.UnpairTvSoundDevices(tvSound.TvStreamer);

            _trackingEventDataService.TrackingEventData(
                context: DataTrackingContext.None,
                dataTrackingEventType: DataTrackingEventType.TvStreamer,
                dataTrackingName: DataTrackingName.TvStreamerUnpairSuccess,
                dataTrackingValue: "True");
            _nativeActivityIndicatorGlue.DismissLoadingView();
            // Reloads the list so the unpaired device disappears and the tracked count is updated.
            await InitializeTvSoundList();
        }
        catch (OperationNotSupportedException e)
        {
            // This clause is checked first: an unsupported operation is tracked as "True", and the
            // list is reloaded like a success.
            Log.Exception(e);
            _nativeActivityIndicatorGlue.DismissLoadingView();
            _trackingEventDataService.TrackingEventData(
                context: DataTrackingContext.None,
                dataTrackingEventType: DataTrackingEventType.TvStreamer,
                dataTrackingName: DataTrackingName.TvStreamerUnpairSuccess,
                dataTrackingValue: "True");
            await InitializeTvSoundList();
        }
        catch (AppBaseException e)
        {
            // Any other AppBaseException is tracked as "False" and offers a retry.
            Log.Exception(e);
            _nativeActivityIndicatorGlue.DismissLoadingView();
            _trackingEventDataService.TrackingEventData(
                context: DataTrackingContext.None,
                dataTrackingEventType: DataTrackingEventType.TvStreamer,
                dataTrackingName: DataTrackingName.TvStreamerUnpairSuccess,
                dataTrackingValue: "False");
            await ShowUnpairFailedDialog(tvSound);
        }
    }

    /// <summary>
    /// Dialog to display failure when unpairing TvSoundDevice
    /// </summary>
    /// <param name="tvSound"></param>
    /// <returns></returns>
    private Task ShowUnpairFailedDialog(TvSoundDevice? tvSound)
    {
        // Retry runs PerformUnpair again for the same device; the message reuses the list-failure
        // description key.
        var dialog = _notificationHelperGlue.CreateDialogBuilder()
            .WithLocalizedTitle(LocalizationKeys.TvSoundUnpairFailedTitle)
            .WithLocalizedMessage(LocalizationKeys.TvSoundListFailureDesc)
            .WithVerticalLayout()
            .WithLocalizedCancelButtonText(LocalizationKeys.TryAgain)
            .WithLocalizedConfirmButtonText(LocalizationKeys.Cancel)
            .WithCancelAction(async () => await PerformUnpair(tvSound))
            .Build();

        return _notificationHelperGlue.ShowConfirmCancelInlineDialog(dialog);
    }
    /// <summary>
    /// On Navigating To 
    /// </summary>
    /// <param name="parameters"></param>

    public Task OnNavigatingTo(INavigationParameters? parameters)
    {
        // Nothing is done before navigating to this page.
        return Task.CompletedTask;
    }
    #endregion
}
