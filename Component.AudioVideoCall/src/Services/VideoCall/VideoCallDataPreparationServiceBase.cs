using Component.AudioVideoCall.Core.Models;
using Component.Http.Services.Contracts;
using Microsoft.Extensions.Logging;

namespace Component.AudioVideoCall.Services.VideoCall;

/// <summary>
/// Common run of a call's data preparation: reads the payload, fetches the caller's details and lets
/// the framework load its configuration, all within the configured preparation timeout.
/// </summary>
/// <typeparam name="T">The type of the call arguments.</typeparam>
public abstract class VideoCallDataPreparationServiceBase<T> : IVideoCallDataPreparationServiceBase<T>
{
    private readonly ISerializationService _serializationService;
    private readonly ILogger _logger;
    private readonly IVideoCallConfigurationService _videoCallConfigurationService;
    private readonly IVideoCallBackendService _videoCallBackendService;

    protected Task<PreparationStatus> _callPreparationTask;
    protected CancellationTokenSource _callPreparationCancellationTokenSource;
    protected VoipPayload _voipPayload;
    protected HcpDetails _hcpDetails;

    /// <summary>
    /// Creates the service.
    /// </summary>
    protected VideoCallDataPreparationServiceBase(ISerializationService serializationService, ILogger logger,
        IVideoCallConfigurationService videoCallConfigurationService, IVideoCallBackendService videoCallBackendService)
    {
        _serializationService = serializationService;
        _logger = logger;
        _videoCallConfigurationService = videoCallConfigurationService;
        _videoCallBackendService = videoCallBackendService;
    }

    /// <inheritdoc />
    public abstract Task StartPrepareVideoCallAsync(string payload);

    /// <inheritdoc />
    public abstract Task SetVoipConfiguration(CancellationToken callCancellationToken);

    /// <inheritdoc />
    public abstract PreparationStatus GetPreparationStatus();

    /// <inheritdoc />
    public abstract void CleanupVideoCallDataPreparation();

    /// <inheritdoc />
    public abstract T PrepareJoinCallArguments(T callArgs);

    /// <inheritdoc />
    public Task<PreparationStatus> GetPrepareVideoCallResultAsync()
    {
        return _callPreparationTask ?? Task.FromResult(PreparationStatus.Failed);
    }

    /// <inheritdoc />
    public async Task<HcpDetails?> PrepareHcpDetailsAsync()
    {
        try
        {
            return await _videoCallBackendService.GetHcpDetailsAsync();
        }
        catch (Exception exception)
        {
            LogError("HCP details could not be read", exception);
            return null;
        }
    }

    /// <inheritdoc />
    public VoipPayload PrepareVoipPayload(string payload)
    {
        return _serializationService.DeserializeJsonString<VoipPayload>(payload);
    }

    /// <inheritdoc />
    public void StopPrepareVideoCall()
    {
        _callPreparationCancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// Makes the token source of a run; it cancels once the configured preparation time is over.
    /// </summary>
    protected void InitializeCancellationTokenSource()
    {
        _callPreparationCancellationTokenSource = new CancellationTokenSource();
        _callPreparationCancellationTokenSource.CancelAfter(
            _videoCallConfigurationService.VideoCallConfiguration.CallPreparationTimeoutInMilliSeconds);
    }

    /// <summary>
    /// Reads the payload and the caller's details, then the framework's configuration; a failure or
    /// a timeout gives Failed.
    /// </summary>
    protected async Task<PreparationStatus> StartPrepareVideoCallInternalAsync(string payload, CancellationToken cancellationToken)
    {
        try
        {
            LogInformation("StartPrepareVideoCallInternalAsync START");
            _voipPayload = PrepareVoipPayload(payload);
            _hcpDetails = await PrepareHcpDetailsAsync();
            cancellationToken.ThrowIfCancellationRequested();
            await SetVoipConfiguration(cancellationToken);
            LogInformation("StartPrepareVideoCallInternalAsync END");
            return GetPreparationStatus();
        }
        catch (Exception exception)
        {
            LogError("Exception occured in StartPrepareVideoCallInternalAsync", exception);
            return PreparationStatus.Failed;
        }
    }

    /// <summary>
    /// Stops a running preparation and forgets its payload, details and result.
    /// </summary>
    protected void CleanupVideoCallPreparation()
    {
        _callPreparationCancellationTokenSource?.Cancel();
        _callPreparationCancellationTokenSource?.Dispose();
        _callPreparationCancellationTokenSource = null;
        _callPreparationTask = null;
        _voipPayload = null;
        _hcpDetails = null;
    }

    /// <summary>
    /// Writes an information line to the log.
    /// </summary>
    protected void LogInformation(string message) => _logger.LogInformation(message);

    /// <summary>
    /// Writes an error line with its exception to the log.
    /// </summary>
    protected void LogError(string message, Exception exception) => _logger.LogError(exception, message);

    /// <inheritdoc />
    public void Dispose()
    {
        _callPreparationCancellationTokenSource?.Dispose();
    }
}
