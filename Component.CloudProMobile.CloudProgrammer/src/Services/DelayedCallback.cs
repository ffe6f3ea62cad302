/*
 * Runs a countdown on a background task and invokes the registered callback once the configured
 * inactivity timeout has passed since the countdown was last started or extended. BeginCountdown
 * records the start time and launches CountDown. ExtendCountdown only moves that start time
 * forward, which the loop rereads after each sleep. BlockingTryCancelCountDown signals the shared
 * token source and waits for the task to finish. The start time, running flag and token source are
 * shared between the caller's thread and the countdown task without locking.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;

using Component.CloudProMobile.SignalRClient.Contracts;

using Microsoft.Extensions.Logging;

namespace Component.CloudProMobile.CloudProgrammer.Services;

/// <summary>
///     Invokes a callback once a countdown expires without having been extended or cancelled.
/// </summary>
/// <remarks>
///     Create a new instance.
/// </remarks>
/// <param name="cloudProgrammerOptionsProvider">Cloud Programmer options.</param>
/// <param name="logger">Logging service.</param>
public class DelayedCallback(
    ICloudProgrammerOptionsProvider cloudProgrammerOptionsProvider,
    ILogger<DelayedCallback> logger) : IDelayedCallback
{
    private readonly ILogger<DelayedCallback> _logger = logger;

    private Action? _callbackToExecute;
    /// <summary>
    /// The timeout is computed once at construction, so every countdown of this instance uses the
    /// same length.
    /// </summary>
    private readonly TimeSpan _delayTimeout = TimeSpan.FromSeconds(cloudProgrammerOptionsProvider.Options.HubConnectionCloseOnIncactivityTimeoutSec);

    private CancellationTokenSource? _cancellationTokenSource;
    private Task? _countDownTask;
    private DateTime _countDownStart;

    private bool _isCountDownRunning;
    private bool _disposed;

    private void CountDown()
    {
        TimeSpan delay = _delayTimeout;

        try
        {
            LogAndPopulate(LogLevel.Information, "started");

            // The flag is set inside the task, so it can still be false just after Start; the
            // guards therefore also check the task status.
            _isCountDownRunning = true;

            while (!_cancellationTokenSource!.IsCancellationRequested)
            {
                LogAndPopulate(LogLevel.Debug, $"sleeping for {delay}");

                // Cancelling the token makes Wait throw an AggregateException wrapping a
                // TaskCanceledException, which the filtered catch below turns into a normal stop.
                Task.Delay(delay, _cancellationTokenSource.Token).Wait();

                LogAndPopulate(LogLevel.Debug, "checking for expiration");

                // Extensions during a sleep are only noticed here, after the full sleep has
                // elapsed.
                if (DateTime.Now - _countDownStart >= _delayTimeout)
                {
                    LogAndPopulate(LogLevel.Debug, "invoking callback");
                    _callbackToExecute?.Invoke();
                    break;
                }

                // Sleeps only for the remainder: with a 60 s timeout, an extension 40 s into the
                // first sleep leaves 20 s elapsed at wake-up, so the next sleep is 40 s.
                delay = _delayTimeout - (DateTime.Now - _countDownStart);
            }
        }
        catch (AggregateException ex) when (ex.InnerExceptions.Count is 1 && ex.InnerExceptions[0] is TaskCanceledException)
        {
            LogAndPopulate(LogLevel.Debug, "aborted: " + ex.Message);
        }
        finally
        {
            // Runs even if the callback throws, and such an exception then faults the task.
            _isCountDownRunning = false;

            LogAndPopulate(LogLevel.Information, "stopped");
        }
    }

    /// <inheritdoc />
    public void SetCallback(Action callback) => _callbackToExecute = callback;

    /// <inheritdoc />
    public void BeginCountdown()
    {
        // A new countdown starts only when none was created yet or the previous one ran to
        // completion, so repeated calls while one is active do nothing.
        if (_countDownTask is not null && (_isCountDownRunning || _countDownTask.Status != TaskStatus.RanToCompletion))
        {
            return;
        }

        _countDownStart = DateTime.Now;
        _countDownTask = new Task(CountDown);
        // The token source must exist before Start, because CountDown dereferences it immediately.
        _cancellationTokenSource = new CancellationTokenSource();
        _countDownTask.Start();
    }

    /// <inheritdoc />
    public void ExtendCountdown()
    {
        _countDownStart = DateTime.Now;

        LogAndPopulate(LogLevel.Debug, $"extended countdown:  {_countDownStart}");
    }

    /// <inheritdoc />
    public bool BlockingTryCancelCountDown(int timeoutMs)
    {
        // With no countdown to stop, the method reports success at the end without cancelling
        // anything.
        if (_countDownTask is not null && (_isCountDownRunning || _countDownTask.Status != TaskStatus.RanToCompletion))
        {
            _cancellationTokenSource?.Cancel();

            try
            {
                // Succeeds only if the task ends within timeoutMs; because CountDown catches its
                // own cancellation, a cancelled countdown normally ends as RanToCompletion.
                return _countDownTask.Wait(timeoutMs) && !_isCountDownRunning && _countDownTask.Status == TaskStatus.RanToCompletion;
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Count is 1 && ex.InnerExceptions[0] is TaskCanceledException)
            {
                return true;
            }
            finally
            {
                // The token source is disposed whether or not the wait succeeded.
                _cancellationTokenSource?.Dispose();
            }
        }

        return true;
    }

    /// <summary>
    ///     Disposes of resources.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "Standard pattern")]
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    ///     Disposes of resources.
    /// </summary>
    /// <param name="disposing">The context.</param>
    [ExcludeFromCodeCoverage(Justification = "Standard pattern")]
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (_countDownTask is { IsCompleted: false })
            {
                // The running countdown still reads the source, so it is cancelled but left undisposed.
                try
                {
                    _cancellationTokenSource?.Cancel();
                }
                catch (ObjectDisposedException)
                {
                }
            }
            else
            {
                _cancellationTokenSource?.Dispose();
                _countDownTask?.Dispose();
            }

            _disposed = true;
        }
    }

    /// <summary>
    /// Properties are serialized to JSON only when supplied, and the compiler fills caller with the
    /// calling member's name.
    /// </summary>
    private void LogAndPopulate(LogLevel logLevel, string message, IDictionary<string, string>? properties = null,
        [CallerMemberName] string? caller = default)
    {
        string? propertiesJson = null;

        if (properties != null)
        {
            propertiesJson = JsonSerializer.Serialize(properties);
        }

        _logger.Log(logLevel, "Caller: {Caller}; Message: {Message}; Properties: {Properties}", caller, message, propertiesJson);
    }

}
