/*
 * Fetches the LiveSwitch VoIP configuration from the backend within the base class's call
 * preparation, then uses it together with the stored VoIP payload to fill in LiveSwitch join
 * arguments. Success of the preparation depends only on whether that configuration is present, and
 * cleanup clears it again.
 */
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Http.Services.Contracts;
using Microsoft.Extensions.Logging;
using Component.AudioVideoCall.Models.LiveSwitch;

namespace Component.AudioVideoCall.Services.LiveSwitch;

public class LiveSwitchPreparationService : VideoCallDataPreparationServiceBase<LiveSwitchCallArgs>
{
    private readonly IVideoCallBackendService _videoCallBackendService;
    private LiveSwitchVoipConfiguration _liveSwitchVoipConfiguration;

    public LiveSwitchPreparationService(ISerializationService serializationService,
        ILogger<LiveSwitchPreparationService> videoCallLogger,
        IVideoCallConfigurationService videoCallConfigurationService,
        IVideoCallBackendService videoCallBackendService) : base(serializationService, videoCallLogger,
        videoCallConfigurationService, videoCallBackendService)
    {
        _videoCallBackendService = videoCallBackendService;
    }

    public override Task StartPrepareVideoCallAsync(string payload)
    {
        try
        {
            InitializeCancellationTokenSource();
            // The run is stored in the base class's task field so that later status requests await
            // this run.
            _callPreparationTask = StartPrepareVideoCallInternalAsync(payload, _callPreparationCancellationTokenSource.Token);
            return _callPreparationTask;
        }
        catch (Exception exception)
        {
            LogError($"Exception occured in StartPrepareVideoCallInternalAsync", exception);
            // If starting fails, the stored task is replaced by a completed Failed result, so
            // awaiting callers get a status instead of an exception.
            _callPreparationTask = Task.FromResult(PreparationStatus.Failed);
            return _callPreparationTask;
        }
    }

    public override async Task SetVoipConfiguration(CancellationToken callCancellationToken)
    {
        LogInformation($"SetVoipConfiguration START");
        var liveSwitchVoipConfiguration = await _videoCallBackendService.GetVoipConfigurationAsync<LiveSwitchVoipConfiguration>(_voipPayload).ConfigureAwait(false);
        // The configuration is stored before the cancellation check, so a cancellation that fires
        // after the fetch still leaves it set and GetPreparationStatus reports Success.
        _liveSwitchVoipConfiguration = liveSwitchVoipConfiguration;

        callCancellationToken.ThrowIfCancellationRequested();

        LogInformation($"LiveSwitchVoipConfiguration - {_liveSwitchVoipConfiguration}");
        LogInformation($"SetVoipConfiguration END.");
    }

    public override PreparationStatus GetPreparationStatus()
    {
        if (_liveSwitchVoipConfiguration != null)
        {
            // The presence of the fetched configuration is the only success criterion here.
            return PreparationStatus.Success;
        }
        return PreparationStatus.Failed;
    }

    public override void CleanupVideoCallDataPreparation()
    {
        CleanupVideoCallPreparation();
        // After this, GetPreparationStatus reports Failed and PrepareJoinCallArguments returns
        // null until the configuration is fetched again.
        _liveSwitchVoipConfiguration = null;
    }

    public override LiveSwitchCallArgs PrepareJoinCallArguments(LiveSwitchCallArgs callArgs)
    {
        // This check comes before the null check on callArgs, so a null callArgs with missing data
        // yields null rather than an exception.
        if (_voipPayload == null ||  _liveSwitchVoipConfiguration == null)
        {
            return null;
        }

        if (callArgs == null)
        {
            throw new ArgumentNullException(nameof(callArgs), "Call args should not be Null");
        }
        // Name falls back to an empty string when either _hcpDetails or its Name is null.
        callArgs.Name = _hcpDetails?.Name ?? string.Empty;
        callArgs.SessionId = _voipPayload.SessionId;
        callArgs.CallType = _voipPayload.CallType;
        callArgs.ApplicationId = _liveSwitchVoipConfiguration.ApplicationId;
        callArgs.GatewayUrl = _liveSwitchVoipConfiguration.GatewayUrl;
        // The same object that was passed in is filled in and returned, which
        // LiveSwitchClientPreparationService relies on when it creates the client.
        return callArgs;
    }
}
