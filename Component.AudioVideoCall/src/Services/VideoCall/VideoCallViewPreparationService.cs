/*
 * Lets one side await the result of preparing the call view while another reports it, with Failed
 * reported after a configured timeout. The first request creates a pending task and starts a
 * background delay; reporting completes that task or, if nothing waits yet, stores an already
 * completed one. Cleanup cancels the delay and clears the fields so a new round can start.
 */
using Component.AudioVideoCall.Core.Models;
using static RENBEVIA.Foundation.TaskExtension.Tasks;

namespace Component.AudioVideoCall.Services.VideoCall;

public sealed class VideoCallViewPreparationService : IVideoCallViewPreparationService, IDisposable
{
    private readonly IVideoCallConfigurationService _videoCallConfigurationService;

    private Task<PreparationStatus>? _callViewPreparationWaitingTask = null;
    private CancellationTokenSource? _callViewPreparationCts;
    private TaskCompletionSource<PreparationStatus>? _callViewPreparationTcs;

    public VideoCallViewPreparationService(IVideoCallConfigurationService videoCallConfigurationService)
            => _videoCallConfigurationService = videoCallConfigurationService;

    public Task<PreparationStatus> GetVideoCallViewPreparationResultAsync()
    {
        if(_callViewPreparationWaitingTask is null)
        {
            _callViewPreparationTcs = new TaskCompletionSource<PreparationStatus>();
            _callViewPreparationWaitingTask = _callViewPreparationTcs.Task;
            // The timeout runs unobserved, and whichever of it or the setter completes the source
            // first wins, because TrySetResult ignores later calls. With a 3000 ms timeout and a
            // result set after 1000 ms, the waiter gets the set status and the timer's Failed is
            // dropped.
            WaitForVideoCallViewPreparationAsync().AsFireAndForget();
        }

        return _callViewPreparationWaitingTask;
    }

    public void SetVideoCallViewPreparationResult(PreparationStatus preparationStatus)
    {
        if(_callViewPreparationWaitingTask is null)
        {
            // No one is waiting yet, so the result is cached as a completed task and no timeout is
            // started.
            _callViewPreparationWaitingTask = Task.FromResult(preparationStatus);
        }
        else
        {
            _callViewPreparationTcs?.TrySetResult(preparationStatus);
        }
    }

    public void CleanupVideoCallViewPreparation()
    {
        _callViewPreparationCts?.Cancel();
        _callViewPreparationWaitingTask = null;
        _callViewPreparationTcs = null;
        _callViewPreparationCts?.Dispose();
        _callViewPreparationCts = null;
    }

    private async Task WaitForVideoCallViewPreparationAsync()
    {
        try
        {
            _callViewPreparationCts = new CancellationTokenSource();
            CancellationToken cancellationToken = _callViewPreparationCts.Token;

            await Task.Delay(_videoCallConfigurationService.VideoCallConfiguration.CallViewPreparationTimeoutInMilliSeconds, cancellationToken)
                      .ConfigureAwait(false);

            _callViewPreparationTcs?.TrySetResult(PreparationStatus.Failed);
        }
        catch(Exception)
        {
            // Any exception, including cancellation by cleanup, reports Failed if the source is
            // still set.
            _callViewPreparationTcs?.TrySetResult(PreparationStatus.Failed);
        }
    }

    public void Dispose()
    {
        _callViewPreparationTcs?.TrySetResult(PreparationStatus.Failed);
        _callViewPreparationWaitingTask?.Dispose();
        _callViewPreparationCts?.Dispose();
    }
}
