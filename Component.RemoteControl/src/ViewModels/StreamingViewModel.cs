/*
 * Drives a streaming tab for a hearing system: it shows which audio source is streaming, offers a
 * volume slider for active streams, and drops to a fallback state when Bluetooth is down. The
 * constructor starts in fallback and subscribes to connection, refresh, volume and source events;
 * Setup then reads the Bluetooth state, source, TV devices, slider maximum and slider value, in
 * that order. StreamingData.IsActiveStreamingStopped is shared state: UpdateStreamingUiAndState
 * and UpdateUiToFallback set it, and UpdateSliderValue reads it to decide whether to query the
 * volume.
 */
namespace Component.RemoteControl.ViewModels;

using System;
using System.Globalization;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers.EventArgs;
using Component.RemoteControl.Helpers.Extensions;
using Component.RemoteControl.Helpers.Tab;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

internal class StreamingViewModel : TabViewModel
{
    /// <summary>
    /// Starting slider maximum, given to StreamingData in the constructor; SetSliderMaxValueAsync
    /// replaces it with the maximum read from the hearing system.
    /// </summary>
    private const int StreamingVolumeStepCount = 19;
    private readonly ILocalizationService _localizationService;
    private readonly IFeatureTrackingService _featureTrackingService;
    private readonly IStreamService _streamService;
    private readonly IFeatureAvailabilityService _remoteControlFeatureService;
    private readonly IAlertService _alertService;
    private readonly IExceptionHandler _exceptionHandler;
    private bool _isStreamingControlWavesAvailable;
    private bool _isStreamingFromTvStreamerDevice;
    private IAudioStreamingSource _audioStreamingSource;
    private string _streamingText;
    private string _streamingDescription;
    private string _streamingDescriptionTitle;
    private bool _isBluetoothConnected;
    private IAsyncCommand _onStreamingValueChangedCommand;
    /// <summary>
    /// Holds the last slider position sent by StreamingVolumeSliderChanged, as a rounded byte.
    /// </summary>
    private byte _streamingVolumeValue = 0;

    public StreamingData StreamingData { get; }

    public IAudioStreamingSource AudioStreamingSource
    {
        get => this._audioStreamingSource;
        set => this.Set(ref this._audioStreamingSource, value);
    }

    public string StreamingText
    {
        get => this._streamingText;
        set => this.Set(ref this._streamingText, value);
    }

    public string StreamingDescription
    {
        get => this._streamingDescription;
        set => this.Set(ref this._streamingDescription, value);
    }

    public string StreamingDescriptionTitle
    {
        get => this._streamingDescriptionTitle;
        set => this.Set(ref this._streamingDescriptionTitle, value);
    }

    public bool IsBluetoothConnected
    {
        get => this._isBluetoothConnected;
        set => this.Set(ref this._isBluetoothConnected, value);
    }

    public bool IsStreamingControlWavesAvailable
    {
        get => this._isStreamingControlWavesAvailable;
        private set => this.Set(ref this._isStreamingControlWavesAvailable, value);
    }

    public IAsyncCommand OnStreamingValueChangedCommand
    {
        get => this._onStreamingValueChangedCommand;
        set => this.Set(ref this._onStreamingValueChangedCommand, value);
    }

    public byte StreamingVolumeValue
    {
        get => this._streamingVolumeValue;
        set => this.Set(ref this._streamingVolumeValue, value);
    }

    public ITvSource TvSource { get; set; }

    public IAsyncCommand OnInfoIconTappedCommand { get; }

    public bool IsStreamingFromTvStreamerDevice
    {
        get => this._isStreamingFromTvStreamerDevice;
        private set => this.Set(ref this._isStreamingFromTvStreamerDevice, value);
    }

    /// <summary>
    /// The source is forced to Fallback and the TV source is enabled before any handler is
    /// attached, so the view stays in a fallback state until Setup or an event reports a real
    /// source.
    /// </summary>
    public StreamingViewModel(
        IHearingSystemProvider hearingSystemProvider,
        ILocalizationService localizationService,
        ILogger<StreamingViewModel> logger,
        IFeatureTrackingService featureTrackingService,
        IStreamService streamService,
        IFeatureAvailabilityService remoteControlFeatureService,
        IStreamingEventsHandler streamingEventsHandler,
        IAudioStreamingSource audioStreamingSource,
        ITvSource tvSource,
        IAlertService alertService,
        IExceptionHandler exceptionHandler)
        : base(hearingSystemProvider, null, logger)
    {
        this._localizationService = localizationService;
        this._featureTrackingService = featureTrackingService;
        this._streamService = streamService;
        this._remoteControlFeatureService = remoteControlFeatureService;
        this._alertService = alertService;
        this._exceptionHandler = exceptionHandler;
        this.TvSource = tvSource;

        // Starting with streaming marked as stopped makes UpdateSliderValue skip the volume read
        // until a streaming source has been seen.
        this.StreamingData = new StreamingData { ObleVolumeSliderMax = StreamingVolumeStepCount, IsActiveStreamingStopped = true };

        this.AudioStreamingSource = audioStreamingSource;
        this.AudioStreamingSource.StreamingSource = StreamingSource.Fallback;
        tvSource.EnableTvSource();

        tvSource.TvSourceButtonChanged += this.OnTvBoxButtonChanged;
        // With multiple executions disabled, the command cannot start again while a volume write
        // is still running.
        this.OnStreamingValueChangedCommand = new AsyncCommand(this.StreamingVolumeSliderChanged, allowsMultipleExecutions: false);
        this.OnInfoIconTappedCommand = new AsyncCommand(this.InfoIconTapped, allowsMultipleExecutions: false);

        streamingEventsHandler.Refresh += this.Refresh;
        streamingEventsHandler.Disconnected += this.OnDisconnected;
        streamingEventsHandler.Connected += this.OnConnected;
        streamingEventsHandler.VolumeChanged += this.StreamingVolumeChanged;
        this.AudioStreamingSource.SourceChanged += this.StreamingSourceChanged;
    }

    /// <summary>
    /// Shows an alert with a localized title, message and accept caption, no second button (null)
    /// and an info icon; the returned task completes with the alert's result.
    /// </summary>
    private Task<bool> InfoIconTapped()
    {
        const string AlertInfoTitle = "Unpair_TvSound_Title";
        const string AlertInfoMsg = "Streaming_Unpair_TvSound_Info";
        const string AlertAcceptCaption = "Ok";

        string infoTitleLocalized = this.GetLocalizedString(AlertInfoTitle);
        string infoMessageLocalized = this.GetLocalizedString(AlertInfoMsg);
        string infoAcceptCaptionLocalized = this.GetLocalizedString(AlertAcceptCaption);

        return this._alertService.CreateAlert(infoMessageLocalized, infoTitleLocalized, infoAcceptCaptionLocalized, null, "connection_info_grey.png");
    }

    private void OnTvBoxButtonChanged(object sender, StateChangedEventArgs e)
    {
        this.UpdateTvSourceButton(e.Value);
    }

    /// <summary>
    /// Handles source changes pushed from AudioStreamingSource. The volume is re-read only for
    /// StreamingDevice; UpdateStreamingSourceUi has just cleared IsActiveStreamingStopped for that
    /// source, so UpdateSliderValue does not return early.
    /// </summary>
    private async void StreamingSourceChanged(object sender, ValueChangedEventArgs<StreamingSource> e)
    {
        this.Logger.LogInformation("StreamingSourceChanged: {Value}; {Side}", e.Value, e.Side);
        // Both conditions must hold to reset to fallback; a non-streaming source while Bluetooth
        // is still connected goes through UpdateStreamingSourceUi, which sets its own texts and
        // stopped state.
        if (!e.Value.IsStreaming() && !this.HearingSystemProvider.BluetoothConnected())
        {
            this.UpdateUiToFallback();
            return;
        }

        this.UpdateStreamingSourceUi(e.Value);

        // update the volume slider
        if (e.Value == StreamingSource.StreamingDevice)
        {
            await this.UpdateSliderValue();
        }
    }

    /// <summary>
    /// Volume pushed from the device only moves the slider; nothing is written back, because writes
    /// go only through OnStreamingValueChangedCommand.
    /// </summary>
    private void StreamingVolumeChanged(object sender, ValueChangedEventArgs<int> e)
    {
        this.StreamingData.ObleVolumeSliderValue = e.Value;
    }

    /// <summary>
    /// Marks Bluetooth as connected, then reads the source; this is an async void handler, so read
    /// failures are caught and logged here instead of leaving the handler.
    /// </summary>
    private async void OnConnected(object sender, EventArgs e)
    {
        this.IsBluetoothConnected = true;
        try
        {
            await this.UpdateStreamingSourceAsync();
        }
        catch (Exception ex)
        {
            this.Logger.LogError(ex, "OnConnected failed to read the streaming source.");
        }
    }

    /// <summary>
    /// Unlike OnConnected, no device is read here; the UI goes straight to fallback.
    /// </summary>
    private void OnDisconnected(object sender, EventArgs e)
    {
        this.IsBluetoothConnected = false;
        this.UpdateUiToFallback();
    }

    /// <summary>
    /// The waves feature flag is read after Setup, and it is read even when Setup stopped early in
    /// fallback.
    /// </summary>
    public override async Task OnNavigatedTo()
    {
        await this.Setup();
        this.IsStreamingControlWavesAvailable = await this._remoteControlFeatureService.IsStreamingControlWavesAvailable();
    }

    /// <summary>
    /// Clears the connection flag before Setup, which reads the real state again from
    /// HearingSystemProvider.
    /// </summary>
    public override async Task Refresh()
    {
        this.IsBluetoothConnected = false;
        await this.Setup();
    }

    /// <summary>
    /// Order matters: the source is read first so IsActiveStreamingStopped is current before
    /// UpdateSliderValue checks it, and the maximum is set before the value so the value fits the
    /// slider's range.
    /// </summary>
    private async Task Setup()
    {
        this.IsBluetoothConnected = this.HearingSystemProvider.BluetoothConnected();

        if (!this.IsBluetoothConnected)
        {
            this.UpdateUiToFallback();
            return;
        }

        await this.UpdateStreamingSourceAsync();
        await this.TvSource.UpdateStreamingDevicesAsync();
        await this.SetSliderMaxValueAsync();
        await this.UpdateSliderValue();
    }

    /// <summary>
    /// Skips the device read while no stream is active; a null result leaves the slider where it
    /// is.
    /// </summary>
    private async Task UpdateSliderValue()
    {
        if (this.StreamingData.IsActiveStreamingStopped)
        {
            return;
        }

        var value = await this._streamService.GetVolumeAsync(this.HearingSystemProvider.MasterSide);
        if (value is not null)
        {
            this.StreamingData.ObleVolumeSliderValue = value.SliderValue;
        }
    }

    private async Task UpdateStreamingSourceAsync()
    {
        // Stores the source read from the master side so AudioStreamingSource matches what the UI
        // then shows.
        var source = await this._streamService.GetSourceAsync(this.BleHearingSystem.MasterSide);
        this.AudioStreamingSource.StreamingSource = source;
        this.UpdateStreamingSourceUi(source);
    }

    private void UpdateStreamingSourceUi(StreamingSource source)
    {
        // Used only in the log line below; StreamingMedia and StreamingDevice count as TV
        // streaming.
        var isTvSourceStreamingActive = source is StreamingSource.StreamingMedia or StreamingSource.StreamingDevice;

        this.TvSource.SetStreaming(source);

        this.UpdateStreamingUiAndState(source);

        this.Logger.LogInformation("Updated UI: StreamingText: {StreamingText}; Description: {StreamingDescriptionTitle} - {StreamingDescription}; IsTvSourceStreamingActive: {IsTvSourceStreamingActive}; StreamingStopped: {IsActiveStreamingStopped} AudioStreamingSource: {Source} ", this.StreamingText, this.StreamingDescriptionTitle, this.StreamingDescription, isTvSourceStreamingActive, this.StreamingData.IsActiveStreamingStopped, source);
    }

    private void UpdateTvSourceButton(bool state)
    {
        this.Logger.LogInformation("UpdateTvBoxButton: {State}", state);
        this.StreamingData.IsConnectTvSourceButtonVisible = state;
    }

    /// <summary>
    /// Sends the slider position as a whole number, for example 12.4 becomes 12, and records a
    /// tracking event only when the write reports success.
    /// </summary>
    private async Task StreamingVolumeSliderChanged()
    {
        this.StreamingVolumeValue = (byte)Math.Round(this.StreamingData.ObleVolumeSliderValue);

        var result = await this._streamService.WriteVolumeAsync(this.StreamingVolumeValue);

        if (result)
        {
            // The tracked value comes from the slider value converted to an integer with invariant
            // formatting, not from the byte that was written.
            this.TrackingEventData("RCChange", "VolumeChangeValue", Convert.ToInt32(this.StreamingData.ObleVolumeSliderValue).ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Resets the source, TV button and TV streaming state and marks streaming as stopped;
    /// StreamingDescription keeps whatever value it had before.
    /// </summary>
    private void UpdateUiToFallback()
    {
        this.AudioStreamingSource.StreamingSource = StreamingSource.Fallback;
        this.UpdateTvSourceButton(false);
        this.TvSource.SetStreaming(StreamingSource.Fallback);

        this.StreamingData.IsActiveStreamingStopped = true;
        this.StreamingText = this.GetLocalizedString("Streaming_Controls");
        this.StreamingDescriptionTitle = this.GetLocalizedString("Streaming_Error_Title");
    }

    /// <summary>
    /// Maps a source to the header text and stopped state. Both StreamingMedia and StreamingDevice
    /// show the TV title, but IsStreamingFromTvStreamerDevice is true only for StreamingDevice.
    /// </summary>
    private void UpdateStreamingUiAndState(StreamingSource source)
    {
        this.IsStreamingFromTvStreamerDevice = source == StreamingSource.StreamingDevice;

        switch (source)
        {
            case StreamingSource.StreamingMedia:
            case StreamingSource.StreamingDevice:
                this.StreamingText = this.GetLocalizedString("Streaming_DeviceTitle") + " " + this.GetLocalizedString("TV_Streaming_Title");
                this.StreamingData.IsActiveStreamingStopped = false;
                break;
            case StreamingSource.StreamingPhone:
            case StreamingSource.StreamingPhoneAudio:
                this.StreamingText = this.GetLocalizedString("Streaming_DeviceTitle") + " " + this.GetLocalizedString("PhoneClip_Title");
                this.StreamingData.IsActiveStreamingStopped = false;
                break;
            case StreamingSource.StreamingPhoneCall:
                this.StreamingText = this.GetLocalizedString("Streaming_DeviceTitle") + " " + this.GetLocalizedString("Streaming_Phone_call");
                this.StreamingData.IsActiveStreamingStopped = false;
                break;
            // ASHA sources and Inactive count as stopped and, unlike the default branch, also set
            // a description text.
            case StreamingSource.StreamingAshaMedia:
            case StreamingSource.StreamingAshaPhoneCall:
            case StreamingSource.StreamingAshaAmbient:
            case StreamingSource.StreamingAshaRouteChange:
            case StreamingSource.Inactive:
                this.StreamingText = this.GetLocalizedString("Streaming_Controls");
                this.StreamingDescription = this.GetLocalizedString("Streaming_ASHA_Description");
                this.StreamingDescriptionTitle = this.GetLocalizedString("Streaming_ASHA_Title");
                this.StreamingData.IsActiveStreamingStopped = true;
                break;
            // Inconclusive and any value not listed above get the first-screen title, and
            // StreamingDescription keeps its previous value.
            case StreamingSource.Inconclusive:
            default:
                this.StreamingText = this.GetLocalizedString("Streaming_Controls");
                this.StreamingDescriptionTitle = this.GetLocalizedString("Streaming_Firstscreen_Title");
                this.StreamingData.IsActiveStreamingStopped = true;
                break;
        }
    }

    /// <summary>
    /// Wraps one name/value pair in a tracking event of the given type and sends it in the
    /// Production context.
    /// </summary>
    private void TrackingEventData(string eventType, string eventName, string value)
    {
        var dataTrackingEvent = new DataTrackingEvent(eventType);
        dataTrackingEvent.Add(eventName, value);
        this._featureTrackingService.TrackEvent(DataTrackingContext.Production, dataTrackingEvent);
    }

    private string GetLocalizedString(string localizationKey)
    {
        return this._localizationService.GetLocalizedString(localizationKey);
    }

    /// <summary>
    /// The exception handler runs the read with this method's name as context; if the read throws,
    /// the assignment does not run and the slider keeps its previous maximum.
    /// </summary>
    private async Task SetSliderMaxValueAsync()
    {
        await this._exceptionHandler.SafeHandleHaExceptions(async () => this.StreamingData.ObleVolumeSliderMax = await this._streamService.GetStreamingVolumeMax(this.HearingSystemProvider.MasterSide), nameof(this.SetSliderMaxValueAsync));
    }
}
