/*
 * Drives a settings page with two switches, one for call control and one for its sound feedback.
 * When the page is shown, it asks the call control service whether the feature exists and leaves
 * the page if it does not. Otherwise it loads the support type, the enabled state and the sound
 * feedback state, then sets IsCallControlModeLoaded, which is what lets both toggle commands run.
 * A user flip of either switch calls the matching service; if the call fails or a handled
 * exception occurs, the switch is flipped back with a UI-only flag set so the reversal is not sent
 * to the device. Successful changes go to the tracking service as "enabled" or "disabled".
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Component.Benchmark;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Localization;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.DataTracking;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.General;

namespace DRALADEX.Sidebar.Viewmodels;

public class CallControlViewModel : ObservableObject, INavigableTo
{
    private readonly ICallControlService _callControlService;
    private readonly ISoundFeedbackService _soundFeedbackService;
    private readonly ILocalizationService _localizationService;
    private readonly INavigationService _navigationService;
    private readonly INotificationHelperGlue _notificationHelperGlue;
    private readonly ITrackingEventDataService _trackingEventDataService;
    private bool _callControlToggle;
    private bool _soundFeedbackToggle;
    private bool _isSoundFeedbackVisible;
    private CallControlSupport _callControlSupport;

    /// <summary>
    /// Built once in the constructor from the localized connection error text and reused for every
    /// BluetoothNotConnectedException handled in this class.
    /// </summary>
    private readonly Dialog _fallbackAlertDialog;
    private readonly ILogger<CallControlViewModel> _logger;

    public string Title
    {
        get => _title;

        private set => SetProperty(ref _title, value);
    }

    public string Description
    {
        get => _description;

        private set => SetProperty(ref _description, value);
    }

    public string SoundFeedbackDescription
    {
        get => _soundFeedbackDescription;
        private set => SetProperty(ref _soundFeedbackDescription, value);
    }

    /// <summary>
    /// False while InitializeCallControlList reads the device. CanExecuteToggleCommand returns this
    /// value, so both toggle commands report that they cannot run until loading ends.
    /// </summary>
    public bool IsCallControlModeLoaded
    {
        get => _isCallControlModeLoaded;

       set => SetProperty(ref _isCallControlModeLoaded, value);
    }

    /// <summary>
    /// When true, the next OnCallControlToggled call only clears this flag and sends nothing to the
    /// device. UndoCallControlStateChange sets it before flipping the switch back, so the reversal
    /// is not taken as a user request.
    /// </summary>
    public bool UpdateCallControlUiOnly
    {
        get => _updateCallControlUiOnly;
        set => SetProperty(ref _updateCallControlUiOnly, value);
    }

    /// <summary>
    /// Same role as UpdateCallControlUiOnly, but for the sound feedback switch.
    /// UndoSoundFeedbackStateChange sets it and OnSoundFeedbackToggled clears it.
    /// </summary>
    public bool UpdateSoundFeedbackUiOnly
    {
        get => _updateSoundFeedbackUiOnly;
        set => SetProperty(ref _updateSoundFeedbackUiOnly, value);
    }

    /// <summary>
    /// OnCallControlToggled reads this as the wanted state: true leads to EnableCallControl and
    /// false to DisableCallControl.
    /// </summary>
    public bool CallControlToggle
    {
        get => _callControlToggle;

        set => SetProperty(ref _callControlToggle, value);
    }

    public bool SoundFeedbackToggle
    {
        get => _soundFeedbackToggle;

        set => SetProperty(ref _soundFeedbackToggle, value);
    }

    /// <summary>
    /// Set from ISoundFeedbackService.IsSupportedAsync and left unchanged if that call throws.
    /// </summary>
    public bool IsSoundFeedbackVisible
    {
        get => _isSoundFeedbackVisible;

        set => SetProperty(ref _isSoundFeedbackVisible, value);
    }

    /// <summary>
    /// The support type read at load, or None when the read failed. With None, SetTypeOfCallControl
    /// leaves the texts as they were, and TrackCallControl reports under the tap name.
    /// </summary>
    public CallControlSupport CallControlSupport
    {
        get => _callControlSupport;

        private set => SetProperty(ref _callControlSupport, value);
    }

    public IAsyncCommand CallControlToggledCommand { get; private set; }

    public IAsyncCommand SoundFeedbackToggledCommand { get; private set; }

    private string _title;
    private string _description;
    private string _soundFeedbackDescription;
    private bool _isCallControlModeLoaded;
    private bool _updateCallControlUiOnly;
    private bool _updateSoundFeedbackUiOnly;
    /// <summary>
    /// Values sent to the tracking service for changes to both call control and sound feedback.
    /// </summary>
    private const string Enabled = "enabled";
    private const string Disabled = "disabled";

    public CallControlViewModel(ICallControlService callControlService,
                                ISoundFeedbackService soundFeedbackService,
                                ILocalizationService localizationService,
                                INavigationService navigationService,
                                INotificationHelperGlue notificationHelperGlue,
                                ITrackingEventDataService trackingEventDataService,
                                ILogger<CallControlViewModel> logger)
    {
        _callControlService = callControlService;
        _soundFeedbackService = soundFeedbackService;
        _localizationService = localizationService;
        _navigationService = navigationService;
        _notificationHelperGlue = notificationHelperGlue;
        _trackingEventDataService = trackingEventDataService;
        _logger = logger;
        // Needs only the localization service, so the dialog can be built here before any
        // navigation happens.
        _fallbackAlertDialog = _notificationHelperGlue.CreateDialogBuilder()
                                                        .WithMessage(_localizationService.GetLocalizedString(LocalizationKeys.CallControlConnectionError))
                                                        .Build();
        InitializeCommands();
    }

    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        // The load is handed to FireAndForgetSafeAsync instead of being awaited, so this method
        // completes at once while the device is still being queried.
        InitializeCallControlList().FireAndForgetSafeAsync();
        return Task.CompletedTask;
    }

    private async Task InitializeCallControlList()
    {
        // An unsupported feature leaves the page and returns before any state is read or any text
        // is set.
        bool isCallControlSupported = await _callControlService.IsFeatureSupportedAsync();

        if (!isCallControlSupported)
        {
            await _navigationService.GoBackAsync();
            return;
        }

        // Cleared before the device reads so the toggle commands cannot run against half-loaded
        // state. It is set again only after sound feedback has been read.
        IsCallControlModeLoaded = false;
        var callControlType = await GetTypeOfCallControl();
        // The enabled state must be read before SetTypeOfCallControl runs, because the mechanical
        // description depends on CallControlToggle.
        await SetCallControlState();

        SetTypeOfCallControl(callControlType, CallControlToggle);

        await SetSoundFeedback();
        IsCallControlModeLoaded = true;
    }

    private void InitializeCommands()
    {
        CallControlToggledCommand = new AsyncCommand(OnCallControlToggled, CanExecuteToggleCommand);
        SoundFeedbackToggledCommand = new AsyncCommand(OnSoundFeedbackToggled, CanExecuteToggleCommand);
    }

    /// <summary>
    /// The command parameter is ignored; only the load flag decides whether the command can run.
    /// </summary>
    private bool CanExecuteToggleCommand(object obj)
    {
        return IsCallControlModeLoaded;
    }

    /// <summary>
    /// Sets the UI-only flag while writing the value read from the device, then clears it after the
    /// write or after a handled failure. If the read fails, the switch keeps its earlier value.
    /// </summary>
    private async Task SetCallControlState()
    {
        try
        {
            UpdateCallControlUiOnly = true;
            var enabled = await _callControlService.IsEnabledAsync();
            CallControlToggle = enabled;
        }
        catch (BluetoothNotConnectedException btEx)
        {
            _logger.LogError(btEx, "SetCallControl() => BluetoothNotConnectedException at CallControlViewModel");
            await _notificationHelperGlue.ShowConfirmDialog(_fallbackAlertDialog);
        }
        catch (AppBaseException appBaseEx)
        {
            _logger.LogError(appBaseEx, "SetCallControl() => AppBaseException at CallControlViewModel");
        }
        UpdateCallControlUiOnly = false;
    }

    /// <summary>
    /// Only a successful IsEnabledAsync read returns early. An unsupported device or a handled
    /// exception falls through and forces the switch off. Example: IsSupportedAsync returns false,
    /// so the section is hidden and SoundFeedbackToggle ends as false.
    /// </summary>
    private async Task SetSoundFeedback()
    {
        try
        {
            var isSupported = await _soundFeedbackService.IsSupportedAsync();
            IsSoundFeedbackVisible = isSupported;
            if (isSupported)
            {
                var enabled = await _soundFeedbackService.IsEnabledAsync();
                SoundFeedbackToggle = enabled;
                return;
            }
        }
        catch (BluetoothNotConnectedException btEx)
        {
            _logger.LogError(btEx, "UpdateSoundFeedback() => BluetoothNotConnectedException at CallControlViewModel");
            await _notificationHelperGlue.ShowConfirmDialog(_fallbackAlertDialog);
        }
        catch (AppBaseException appBaseEx)
        {
            _logger.LogError(appBaseEx, "UpdateSoundFeedback() => AppBaseException at CallControlViewModel");
        }
        SoundFeedbackToggle = false;
    }

    /// <summary>
    /// Returns CallControlSupport.None when either handled exception occurs. Both are logged first,
    /// and a lost Bluetooth link also shows the fallback dialog.
    /// </summary>
    private async Task<CallControlSupport> GetTypeOfCallControl()
    {
        try
        {
            return await _callControlService.GetTypeOfCallControlSupport();
        }
        catch (BluetoothNotConnectedException btEx)
        {
            _logger.LogError(btEx, "GetTypeOfCallControl() => BluetoothNotConnectedException at CallControlViewModel");
            await _notificationHelperGlue.ShowConfirmDialog(_fallbackAlertDialog);
        }
        catch (AppBaseException appBaseEx)
        {
            _logger.LogError(appBaseEx, "GetTypeOfCallControl() => AppBaseException at CallControlViewModel");
        }

        return CallControlSupport.None;
    }

    /// <summary>
    /// Only Tap and Mechanical change the texts; any other value, such as None, keeps the previous
    /// Title, Description and SoundFeedbackDescription. For Mechanical the description key follows
    /// isCallControlEnabled, so false selects CallControlMechanicalDescriptionDisabled.
    /// </summary>
    private void SetTypeOfCallControl(CallControlSupport callControlSupport, bool isCallControlEnabled)
    {
        CallControlSupport = callControlSupport;
        if (callControlSupport == CallControlSupport.Tap)
        {
            Title = _localizationService.GetLocalizedString(LocalizationKeys.CallControlTappingTitle);
            Description = _localizationService.GetLocalizedString(LocalizationKeys.CallControlTappingDescription);
            SoundFeedbackDescription = _localizationService.GetLocalizedString(LocalizationKeys.CallControlSoundFeedbackTappingDescription);
        }
        else if (callControlSupport == CallControlSupport.Mechanical)
        {
            Title = _localizationService.GetLocalizedString(LocalizationKeys.CallControlMechanicalTitle);
            var bodyString = isCallControlEnabled
                ? LocalizationKeys.CallControlMechanicalDescription
                : LocalizationKeys.CallControlMechanicalDescriptionDisabled;
            Description = _localizationService.GetLocalizedString(bodyString);
            SoundFeedbackDescription = _localizationService.GetLocalizedString(LocalizationKeys.CallControlSoundFeedbackDescription);
        }
    }

    /// <summary>
    /// With the UI-only flag set, the toggle change came from this class, so the method only
    /// consumes the flag. Otherwise the new toggle value picks enable or disable.
    /// </summary>
    private async Task OnCallControlToggled(object args)
    {
        if (!UpdateCallControlUiOnly)
        {
            if (CallControlToggle)
            {
                await EnableCallControl();
            }
            else
            {
                await DisableCallControl();
            }
        }
        else
        {
            UpdateCallControlUiOnly = false;
        }
    }

    /// <summary>
    /// isSuccess stays false when the service throws a handled exception, so both a false result
    /// and a failure end in UndoCallControlStateChange. On success the texts are refreshed, because
    /// the mechanical description depends on the new enabled state.
    /// </summary>
    private async Task EnableCallControl()
    {
        bool isSuccess = false;
        try
        {
            isSuccess = await _callControlService.EnableAsync();
        }
        catch (BluetoothNotConnectedException btEx)
        {
            _logger.LogError(btEx, "EnableCallControl() => BluetoothNotConnectedException at CallControlViewModel");
            await _notificationHelperGlue.ShowConfirmDialog(_fallbackAlertDialog);
        }
        catch (AppBaseException appBaseEx)
        {
            _logger.LogError(appBaseEx, "EnableCallControl() => AppBaseException at CallControlViewModel");
        }

        if (isSuccess)
        {
            SetTypeOfCallControl(CallControlSupport, CallControlToggle);
            TrackCallControl(Enabled);
            return;
        }
        UndoCallControlStateChange();
    }

    /// <summary>
    /// Mirrors EnableCallControl, using DisableAsync and the Disabled tracking value.
    /// </summary>
    private async Task DisableCallControl()
    {
        bool isSuccess = false;
        try
        {
            isSuccess = await _callControlService.DisableAsync();
        }
        catch (BluetoothNotConnectedException btEx)
        {
            _logger.LogError(btEx, "DisableCallControl() => BluetoothNotConnectedException at CallControlViewModel");
            await _notificationHelperGlue.ShowConfirmDialog(_fallbackAlertDialog);
        }
        catch (AppBaseException appBaseEx)
        {
            _logger.LogError(appBaseEx, "DisableCallControl() => AppBaseException at CallControlViewModel");
        }

        if (isSuccess)
        {
            SetTypeOfCallControl(CallControlSupport, CallControlToggle);
            TrackCallControl(Disabled);
            return;
        }
        UndoCallControlStateChange();
    }

    /// <summary>
    /// Flips the switch back to its previous value. Example: the user turns it on and EnableAsync
    /// returns false. CallControlToggle goes from true to false with the flag set, and the next
    /// OnCallControlToggled call clears the flag without calling DisableAsync.
    /// </summary>
    private void UndoCallControlStateChange()
    {
        UpdateCallControlUiOnly = true;
        CallControlToggle = !CallControlToggle;
    }

    /// <summary>
    /// Picks the tracking name from the support type read at load. Mechanical gives
    /// MechanicalControlStatus; any other value, None included, gives TapControlStatus.
    /// </summary>
    private void TrackCallControl(string value)
    {
        var dataTrackingName = CallControlSupport == CallControlSupport.Mechanical
            ? DataTrackingName.MechanicalControlStatus
            : DataTrackingName.TapControlStatus;
        _trackingEventDataService.TrackingEventData(Component.Consent.Abstraction.Enum.DataTrackingContext.General
                                                , DataTrackingEventType.SettingChanged
                                                , dataTrackingName
                                                , value);
    }

    /// <summary>
    /// Uses the same UI-only flag handling as OnCallControlToggled, for the sound feedback switch.
    /// </summary>
    private async Task OnSoundFeedbackToggled(object args)
    {
        if (!UpdateSoundFeedbackUiOnly)
        {
            if (SoundFeedbackToggle)
            {
                await EnableSoundFeedback();
            }
            else
            {
                await DisableSoundFeedback();
            }
        }
        else
        {
            UpdateSoundFeedbackUiOnly = false;
        }
    }

    /// <summary>
    /// A false result or a handled exception leaves isSuccess false and leads to
    /// UndoSoundFeedbackStateChange. Only a success is tracked, under the SoundFeedbackStatus name.
    /// </summary>
    private async Task EnableSoundFeedback()
    {
        bool isSuccess = false;
        try
        {
            isSuccess = await _soundFeedbackService.EnableAsync();
        }
        catch (BluetoothNotConnectedException btEx)
        {
            _logger.LogError(btEx, "EnableSoundFeedback() => BluetoothNotConnectedException at CallControlViewModel");
            await _notificationHelperGlue.ShowConfirmDialog(_fallbackAlertDialog);
        }
        catch (AppBaseException appBaseEx)
        {
            _logger.LogError(appBaseEx, "EnableSoundFeedback() => AppBaseException at CallControlViewModel");
        }

        if (isSuccess)
        {
            _trackingEventDataService.TrackingEventData(Component.Consent.Abstraction.Enum.DataTrackingContext.General
                                                , DataTrackingEventType.SettingChanged
                                                , DataTrackingName.SoundFeedbackStatus
                                                , Enabled);
            return;
        }

        UndoSoundFeedbackStateChange();
    }

    /// <summary>
    /// Mirrors EnableSoundFeedback, using DisableAsync and the Disabled value.
    /// </summary>
    private async Task DisableSoundFeedback()
    {
        bool isSuccess = false;
        try
        {
            isSuccess = await _soundFeedbackService.DisableAsync();
        }
        catch (BluetoothNotConnectedException btEx)
        {
            _logger.LogError(btEx, "DisableSoundFeedback() => BluetoothNotConnectedException at CallControlViewModel");
            await _notificationHelperGlue.ShowConfirmDialog(_fallbackAlertDialog);
        }
        catch (AppBaseException appBaseEx)
        {
            _logger.LogError(appBaseEx, "DisableSoundFeedback() => AppBaseException at CallControlViewModel");
        }

        if (isSuccess)
        {
            _trackingEventDataService.TrackingEventData(Component.Consent.Abstraction.Enum.DataTrackingContext.General
                                                , DataTrackingEventType.SettingChanged
                                                , DataTrackingName.SoundFeedbackStatus
                                                , Disabled);
            return;
        }

        UndoSoundFeedbackStateChange();
    }

    /// <summary>
    /// Sets the flag before flipping, so the next OnSoundFeedbackToggled call only clears it and
    /// does not send the reversed value to the device.
    /// </summary>
    private void UndoSoundFeedbackStateChange()
    {
        UpdateSoundFeedbackUiOnly = true;
        SoundFeedbackToggle = !SoundFeedbackToggle;
    }

    /// <summary>
    /// Does no work before navigation; all loading happens in OnNavigatedTo.
    /// </summary>
    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }
}
