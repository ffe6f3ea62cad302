using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Models.LiveSwitch;
using Component.AudioVideoCall.Services.Ble;
using Component.AudioVideoCall.Services.Utilities;
using Component.AudioVideoCall.Services.VideoCall;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.AudioVideoCall.Services.LiveSwitch;

/// <summary>
/// Runs a call over LiveSwitch: prepares the call data and the client, joins once client and call
/// view are ready, and keeps the remote side informed about call state, mute states and the hearing
/// aids' connection and battery.
/// </summary>
public sealed class LiveSwitchStrategy : IVideoCallStrategy
{
    private readonly IVideoCallDataPreparationServiceBase<LiveSwitchCallArgs> _videoCallDataPreparationService;
    private readonly ILiveSwitchClientPreparationService _liveSwitchClientPreparationService;
    private readonly ILiveSwitchAdapter _liveSwitchAdapter;
    private readonly IVideoCallViewPreparationService _videoCallViewPreparationService;
    private readonly IVideoCallBleService _videoCallBleService;
    private readonly IVideoCallDataTrackingService _videoCallDataTrackingService;
    private readonly ILogger<LiveSwitchStrategy> _logger;
    private VoipPayload _voipPayload;
    private bool _isAudioMuted;
    private bool _isVideoMuted;

    /// <summary>
    /// Creates the strategy and listens to the adapter's messages and connection states.
    /// </summary>
    public LiveSwitchStrategy(IVideoCallDataPreparationServiceBase<LiveSwitchCallArgs> videoCallDataPreparationService,
        ILiveSwitchClientPreparationService liveSwitchClientPreparationService,
        ILiveSwitchAdapter liveSwitchAdapter,
        IVideoCallViewPreparationService videoCallViewPreparationService,
        IVideoCallBleService videoCallBleService,
        IVideoCallDataTrackingService videoCallDataTrackingService,
        ILogger<LiveSwitchStrategy> logger)
    {
        _videoCallDataPreparationService = videoCallDataPreparationService;
        _liveSwitchClientPreparationService = liveSwitchClientPreparationService;
        _liveSwitchAdapter = liveSwitchAdapter;
        _videoCallViewPreparationService = videoCallViewPreparationService;
        _videoCallBleService = videoCallBleService;
        _videoCallDataTrackingService = videoCallDataTrackingService;
        _logger = logger;
        _liveSwitchAdapter.MessageReceived += OnMessageReceived;
        _liveSwitchAdapter.ConnectionStateChanged += OnConnectionStateChanged;
    }

    /// <inheritdoc />
    public VideoCallStrategies CurrentStrategy => VideoCallStrategies.LiveSwitch;

    /// <inheritdoc />
    public CallOrigin CallOrigin => _voipPayload?.Origin ?? CallOrigin.Unknown;

    /// <inheritdoc />
    public CallType CallType => _voipPayload?.CallType ?? CallType.None;

    /// <inheritdoc />
    public bool IsCallInProgress { get; private set; }

    /// <inheritdoc />
    public string RequestId => _voipPayload?.RequestId;

    /// <inheritdoc />
    public string SessionContext => _voipPayload?.CorrelationContext;

    /// <inheritdoc />
    public string SessionId => _voipPayload?.SessionId;

    /// <inheritdoc />
    public event EventHandler<CallConnectionState>? ConnectionStateChanged;

    /// <inheritdoc />
    public event EventHandler<MessageReceivedEventArgs>? MessageReceived;

    /// <inheritdoc />
    public Task<HcpDetails>? GetCallerDetailsAsync() => _videoCallDataPreparationService.PrepareHcpDetailsAsync();

    /// <inheritdoc />
    public VoipPayload GetDataFromPayload(string payload) => _videoCallDataPreparationService.PrepareVoipPayload(payload);

    /// <inheritdoc />
    public void SetPayload(VoipPayload payload) => _voipPayload = payload;

    /// <summary>
    /// Starts the call data preparation and, alongside it, the client preparation that waits for
    /// it; completes when the client is prepared or its preparation failed.
    /// </summary>
    public Task StartPrepareCall(string payload)
    {
        _logger.LogInformation("StartPrepareCall for session {SessionId}", SessionId);
        _voipPayload ??= GetDataFromPayload(payload);
        _videoCallDataPreparationService.StartPrepareVideoCallAsync(payload);
        return _liveSwitchClientPreparationService.PrepareClientAsync(new LiveSwitchCallArgs(), _voipPayload);
    }

    /// <inheritdoc />
    public void StopPrepareCall()
    {
        _videoCallDataPreparationService.StopPrepareVideoCall();
        _liveSwitchClientPreparationService.StopClientPreparation();
    }

    /// <inheritdoc />
    public void SetUIPreparationStatus(PreparationStatus preparationStatus)
        => _videoCallViewPreparationService.SetVideoCallViewPreparationResult(preparationStatus);

    /// <summary>
    /// Joins when both the client and the call view were prepared; otherwise reports Failed and
    /// clears the preparation.
    /// </summary>
    public async Task JoinCallAsync(CallArgs callArgs)
    {
        var clientPreparationStatus = await _liveSwitchClientPreparationService.GetClientPreparationResultAsync();
        var viewPreparationStatus = await _videoCallViewPreparationService.GetVideoCallViewPreparationResultAsync();
        if (clientPreparationStatus != PreparationStatus.Success || viewPreparationStatus != PreparationStatus.Success)
        {
            _logger.LogError("Call preparation failed. Client: {ClientStatus}, View: {ViewStatus}", clientPreparationStatus, viewPreparationStatus);
            _videoCallDataTrackingService.TrackCallFailed($"Call preparation failed - client {clientPreparationStatus}, view {viewPreparationStatus}");
            CleanUp();
            ConnectionStateChanged?.Invoke(this, CallConnectionState.Failed);
            return;
        }

        var joinCallArgs = _videoCallDataPreparationService.PrepareJoinCallArguments(new LiveSwitchCallArgs(callArgs));
        IsCallInProgress = true;
        _videoCallDataTrackingService.TrackIncomingCall(CallType, CallState.Accepted, CallOrigin);
        _liveSwitchAdapter.JoinCall(joinCallArgs);
        SendMessage(SignallingKey.CallState, CallState.Join.ToString());
        SetupHearingInstrumentSignalling();
        await SendHearingInstrumentStatesAsync();
    }

    /// <inheritdoc />
    public void LeaveCall()
    {
        SendMessage(SignallingKey.CallState, CallState.Leave.ToString());
        _liveSwitchAdapter.LeaveCall();
        _videoCallDataTrackingService.TrackCallEnded(EndCallOrigin.Patient);
        CleanUp();
    }

    /// <inheritdoc />
    public void EndCall()
    {
        _liveSwitchAdapter.EndCall();
        _videoCallDataTrackingService.TrackCallEnded(EndCallOrigin.Hcp);
        CleanUp();
    }

    /// <inheritdoc />
    public Task DeclineCallAsync()
    {
        _liveSwitchAdapter.DeclineCall();
        _videoCallDataTrackingService.TrackIncomingCall(CallType, CallState.Declined, CallOrigin);
        CleanUp();
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public void ToggleAudioMute()
    {
        _liveSwitchAdapter.ToggleAudio();
        _isAudioMuted = !_isAudioMuted;
        SendMessage(SignallingKey.AudioMuted, _isAudioMuted.ToString());
        _videoCallDataTrackingService.TrackAudioState(_isAudioMuted);
    }

    /// <inheritdoc />
    public void ToggleVideoMute()
    {
        _liveSwitchAdapter.ToggleVideo();
        _isVideoMuted = !_isVideoMuted;
        SendMessage(SignallingKey.VideoMuted, _isVideoMuted.ToString());
        _videoCallDataTrackingService.TrackVideoState(_isVideoMuted);
    }

    /// <inheritdoc />
    public void PauseLocalMedia() => _liveSwitchAdapter.PauseLocalMedia();

    /// <inheritdoc />
    public void ResumeLocalMedia() => _liveSwitchAdapter.ResumeLocalMedia();

    /// <inheritdoc />
    public void SendMessage(string msgKey, string msgValue) => _liveSwitchAdapter.SendMessage(msgKey, msgValue);

    private void SetupHearingInstrumentSignalling()
    {
        _videoCallBleService.SetupVideoCallBleServices();
        _videoCallBleService.BleConnectionStateChanged += OnBleConnectionStateChanged;
        _videoCallBleService.HiBatteryLevelChanged += OnHiBatteryLevelChanged;
    }

    private async Task SendHearingInstrumentStatesAsync()
    {
        if (_videoCallBleService.PairingType != PairingType.TelecareBle)
        {
            return;
        }
        foreach (var side in GetSides(_videoCallBleService.SideType))
        {
            OnBleConnectionStateChanged(_videoCallBleService.GetBleConnectionState(side), side);
            OnHiBatteryLevelChanged(await _videoCallBleService.GetHiBatteryLevelPercentageAsync(side), side);
        }
    }

    private static IEnumerable<Side> GetSides(SideType sideType)
    {
        if (sideType == SideType.Left || sideType == SideType.Both)
        {
            yield return Side.Left;
        }
        if (sideType == SideType.Right || sideType == SideType.Both)
        {
            yield return Side.Right;
        }
    }

    private void OnBleConnectionStateChanged(BleConnectionState bleConnectionState, Side side)
    {
        var connectionStateValue = bleConnectionState switch
        {
            BleConnectionState.Connected => ConnectionStateValue.Connected,
            BleConnectionState.Disconnected => ConnectionStateValue.Disconnected,
            _ => ConnectionStateValue.Unknown
        };
        SendMessage(side == Side.Left ? SignallingKey.HiConnectionStateLeft : SignallingKey.HiConnectionStateRight,
            connectionStateValue.ToString());
    }

    private void OnHiBatteryLevelChanged(int batteryInPercentage, Side side)
    {
        SendMessage(side == Side.Left ? SignallingKey.HiBatteryLevelLeft : SignallingKey.HiBatteryLevelRight,
            _videoCallBleService.GetHiBatteryLevel(batteryInPercentage).ToString());
    }

    private void OnMessageReceived(object sender, MessageReceivedEventArgs args) => MessageReceived?.Invoke(this, args);

    private void OnConnectionStateChanged(object sender, CallConnectionState callConnectionState)
    {
        _logger.LogInformation("Call connection state: {CallConnectionState}", callConnectionState);
        if (IsCallInProgress && (callConnectionState == CallConnectionState.Closed || callConnectionState == CallConnectionState.Failed))
        {
            CleanUp();
        }
        ConnectionStateChanged?.Invoke(this, callConnectionState);
    }

    private void CleanUp()
    {
        IsCallInProgress = false;
        _isAudioMuted = false;
        _isVideoMuted = false;
        _videoCallBleService.BleConnectionStateChanged -= OnBleConnectionStateChanged;
        _videoCallBleService.HiBatteryLevelChanged -= OnHiBatteryLevelChanged;
        _videoCallBleService.CleanUpVideoCallBleServices();
        _liveSwitchClientPreparationService.CleanupClientPreparation();
        _videoCallDataPreparationService.CleanupVideoCallDataPreparation();
        _videoCallViewPreparationService.CleanupVideoCallViewPreparation();
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _liveSwitchAdapter.MessageReceived -= OnMessageReceived;
        _liveSwitchAdapter.ConnectionStateChanged -= OnConnectionStateChanged;
    }
}
