/*
 * Prepares a LiveSwitch client for a call and reports the outcome as a PreparationStatus task that
 * other code can await later. PrepareClientAsync starts one guarded run under a fresh cancellation
 * source with a configured timeout, and stores the task so GetClientPreparationResultAsync can
 * hand it out. The run checks three things in order: the data preparation result, then the join
 * arguments, then client creation, token fetch and registration through the adapter. A failed
 * status, a timeout, a StopClientPreparation call or an exception in any step ends the run with
 * Failed rather than a faulted task.
 */
using Microsoft.Extensions.Logging;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.VideoCall;
using Component.AudioVideoCall.Models.LiveSwitch;

namespace Component.AudioVideoCall.Services.LiveSwitch;

public sealed class LiveSwitchClientPreparationService : ILiveSwitchClientPreparationService, IDisposable
{
    private readonly IVideoCallBackendService _videoCallBackendService;
    private readonly ILiveSwitchAdapter _liveSwitchAdapter;
    private readonly IVideoCallConfigurationService _videoCallConfigurationService;
    private readonly IVideoCallDataPreparationServiceBase<LiveSwitchCallArgs> _videoCallDataPreparationService;
    private readonly ILogger<LiveSwitchClientPreparationService> _videoCallLogger;
    /// <summary>
    /// Holds the most recent run; it is null before the first PrepareClientAsync call and after
    /// CleanupClientPreparation.
    /// </summary>
    private Task<PreparationStatus> _clientPreparationTask;
    /// <summary>
    /// Shared by the running task and StopClientPreparation, CleanupClientPreparation and Dispose;
    /// each PrepareClientAsync call replaces it.
    /// </summary>
    private CancellationTokenSource _clientPreparationCancellationTokenSource;

    public LiveSwitchClientPreparationService(IVideoCallBackendService videoCallBackendService,
        ILiveSwitchAdapter liveSwitchAdapter,
        IVideoCallConfigurationService videoCallConfigurationService,
        IVideoCallDataPreparationServiceBase<LiveSwitchCallArgs> videoCallDataPreparationService,
        ILogger<LiveSwitchClientPreparationService> videoCallLogger)
    {
        _videoCallBackendService = videoCallBackendService;
        _liveSwitchAdapter = liveSwitchAdapter;
        _videoCallConfigurationService = videoCallConfigurationService;
        _videoCallDataPreparationService = videoCallDataPreparationService;
        _videoCallLogger = videoCallLogger;
    }

    public Task PrepareClientAsync(LiveSwitchCallArgs liveSwitchCallArgs, VoipPayload payload)
    {
        InitializePreparationCancellationTokenSource();
        // The task is stored before it is returned so that GetClientPreparationResultAsync hands
        // out this same run.
        _clientPreparationTask = PrepareClientInternalAsync(liveSwitchCallArgs, payload, _clientPreparationCancellationTokenSource.Token);
        return _clientPreparationTask;
    }

    private async Task<PreparationStatus> PrepareClientInternalAsync(LiveSwitchCallArgs callArgs,
        VoipPayload payload,
        CancellationToken cancellationToken)
    {
        try
        {
            _videoCallLogger.LogInformation($"PrepareClientInternalAsync START");
            // Any status other than Success from data preparation returns straight away, so no
            // client is created.
            var preparationStatus = await GetPrepareVideoCallResultAsync(cancellationToken);
            if (IsClientPreparationStatusFailed(preparationStatus))
                return preparationStatus;

            // A Failed result means the data preparation service returned null join arguments, for
            // example before its VoIP configuration was fetched.
            preparationStatus = SetJoinCallArguments(callArgs, cancellationToken);
            if (IsClientPreparationStatusFailed(preparationStatus))
                return preparationStatus;

            // The cancellation token is checked after client creation and after the token request,
            // so a timeout or stop that fires during these steps prevents registration.
            await CreateAndRegisterClient(callArgs, payload, cancellationToken);
            _videoCallLogger.LogInformation($"PrepareClientInternalAsync END");
            return PreparationStatus.Success;
        }
        catch (OperationCanceledException exception)
        {
            // A timeout from CancelAfter and an explicit StopClientPreparation both end up here
            // and are reported as Failed.
            LogErrorSettingUpMetadataChannel(exception);
            return PreparationStatus.Failed;

        }
        catch (Exception exception)
        {
            _videoCallLogger.LogError($"AVCall - Exception occured in JoinMetadataChannelInternalAsync. Message - {exception.Message}", exception);
            _videoCallLogger.LogInformation($"AVCall - Exception occured in JoinMetadataChannelInternalAsync. Message - {exception.Message}. Stack Trace - {exception.StackTrace}");
            return PreparationStatus.Failed;
        }
    }

    private async Task CreateAndRegisterClient(LiveSwitchCallArgs callArgs, VoipPayload payload, CancellationToken cancellationToken)
    {
        _videoCallLogger.LogInformation($"CreateAndRegisterClient START");
        // The client id returned by the adapter becomes the ClientId of the token request.
        var clientId = await CreateClient(callArgs);
        cancellationToken.ThrowIfCancellationRequested();
        var liveSwitchToken = await GetLiveSwitchToken(clientId, payload);
        // This is the last cancellation check, so once it passes, SetToken and RegisterClient run
        // even if cancellation fires afterwards.
        cancellationToken.ThrowIfCancellationRequested();
        // The fetched token is handed to the adapter before RegisterClient, so registration uses
        // this run's token.
        _liveSwitchAdapter.SetToken(liveSwitchToken);
        _liveSwitchAdapter.RegisterClient();
        _videoCallLogger.LogInformation($"CreateAndRegisterClient END");
    }

    private PreparationStatus SetJoinCallArguments(LiveSwitchCallArgs callArgs, CancellationToken cancellationToken)
    {
        _videoCallLogger.LogInformation($"SetJoinCallArguments START");
        // Only the returned reference is checked for null; the caller keeps its own callArgs
        // object for client creation, so the join fields must be written onto that same object, as
        // LiveSwitchPreparationService does.
        callArgs = _videoCallDataPreparationService.PrepareJoinCallArguments(callArgs);
        cancellationToken.ThrowIfCancellationRequested();
        if (callArgs == null)
        {
            _videoCallLogger.LogError("SetJoinCallArguments are null");
            return PreparationStatus.Failed;
        }
        _videoCallLogger.LogInformation($"SetJoinCallArguments END");
        return PreparationStatus.Success;
    }

    private void LogErrorSettingUpMetadataChannel(OperationCanceledException exception)
    {
        _videoCallLogger.LogError("An OperationCanceledException exception at PrepareClientInternalAsync occurred", exception);
    }

    public Task<PreparationStatus> GetClientPreparationResultAsync()
    {
        // Before the first run or after cleanup there is no task, so callers get an already
        // completed Failed result instead of null.
        return _clientPreparationTask ?? Task.FromResult(PreparationStatus.Failed);
    }

    private async Task<PreparationStatus> GetPrepareVideoCallResultAsync(CancellationToken cancellationToken)
    {
        _videoCallLogger.LogInformation($"GetPrepareVideoCallResultAsync START");
        var preparationStatus = await _videoCallDataPreparationService.GetPrepareVideoCallResultAsync();
        // The awaited call takes no token, so cancellation is checked once it returns.
        cancellationToken.ThrowIfCancellationRequested();
        if (IsClientPreparationStatusFailed(preparationStatus))
        {
            _videoCallLogger.LogError("DataPreparation failed");
            return preparationStatus;
        }
        _videoCallLogger.LogInformation($"GetPrepareVideoCallResultAsync END");
        return preparationStatus;
    }

    private static bool IsClientPreparationStatusFailed(PreparationStatus callPreparationResult)
    {
        // Every status other than Success, not only Failed, counts as failure.
        return callPreparationResult != PreparationStatus.Success;
    }

    private void InitializePreparationCancellationTokenSource()
    {
        _clientPreparationCancellationTokenSource = new CancellationTokenSource();
        var timeout = _videoCallConfigurationService.VideoCallConfiguration.CallChannelPreparationTimeoutInMilliSeconds;
        // The token is cancelled automatically once this many milliseconds have passed since
        // PrepareClientAsync.
        _clientPreparationCancellationTokenSource.CancelAfter(timeout);
    }

    private async Task<string> CreateClient(LiveSwitchCallArgs liveSwitchCallArgs)
    {
        _videoCallLogger.LogInformation($"CreateClient START");
        // The adapter's CreateClient call runs on the thread pool, so the caller is not blocked
        // while the client is built.
        return await Task.Run(() =>
        {
            return _liveSwitchAdapter.CreateClient(liveSwitchCallArgs);
        });
    }

    private static LiveSwitchTokenRequest BuildLiveSwitchTokenRequest(string clientId, string sessionId)
    {
        // All three LiveSwitch ids come from the session id; session "abc" gives ChannelId "abc",
        // DeviceId "RTApp_abc" and UserId "RTApp_User_abc".
        var liveSwitchToken = new LiveSwitchTokenRequest()
        {
            ClientId = clientId,
            ChannelId = sessionId,
            DeviceId = $"RTApp_{sessionId}",
            UserId = $"RTApp_User_{sessionId}"
        };
        return liveSwitchToken;
    }

    private async Task<string> GetLiveSwitchToken(string clientId, VoipPayload payload)
    {
        _videoCallLogger.LogInformation($"GetLiveSwitchToken START");
        var liveSwitchToken = BuildLiveSwitchTokenRequest(clientId, payload.SessionId);
        var tokenResponse = await _videoCallBackendService.GetLiveSwitchTokenAsync(payload, liveSwitchToken);
        _videoCallLogger.LogInformation($"GetLiveSwitchToken END");
        // Only the RegisterToken of the backend response is used.
        return tokenResponse.RegisterToken;
    }

    public void StopClientPreparation()
    {
        // Cancels only; the stored task is kept, so GetClientPreparationResultAsync still returns
        // this run, which ends as Failed at its next cancellation check.
        _clientPreparationCancellationTokenSource?.Cancel();
    }

    public void CleanupClientPreparation()
    {
        _clientPreparationCancellationTokenSource?.Cancel();
        _clientPreparationCancellationTokenSource?.Dispose();
        // Clearing both fields makes GetClientPreparationResultAsync return Failed until
        // PrepareClientAsync is called again.
        _clientPreparationCancellationTokenSource = null;
        _clientPreparationTask = null;
    }

    public void Dispose()
    {
        _videoCallLogger.LogInformation($"Dispose START");
        // Task.Dispose throws if the task has not completed, so the task is disposed only once
        // it has finished.
        if (_clientPreparationTask?.IsCompleted == true)
            _clientPreparationTask.Dispose();
        _clientPreparationCancellationTokenSource?.Dispose();
        _videoCallLogger.LogInformation($"Dispose END");
    }
}
