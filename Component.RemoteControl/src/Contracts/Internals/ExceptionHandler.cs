/*
 * Runs a caller's async action and absorbs three kinds of hearing aid exceptions. Tone status
 * errors are handed to the client helper for display. Unavailable-system and base app exceptions
 * are only logged, tagged with the optional method name. Any other exception propagates.
 */
using Component.RemoteControl.Exceptions;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.General;

namespace Component.RemoteControl.Contracts.Internals;

internal class ExceptionHandler : IExceptionHandler
{
    private readonly IRemoteControlClientHelper _remoteControlClientHelper;
    private readonly ILogger<ExceptionHandler> _logger;

    public ExceptionHandler(IRemoteControlClientHelper remoteControlClientHelper,
        ILogger<ExceptionHandler> logger)
    {
        _remoteControlClientHelper = remoteControlClientHelper;
        _logger = logger;
    }

    /// <summary>
    /// Nothing is returned, so a caller that needs a result must capture it in the action's
    /// closure. If an exception is absorbed, that captured value keeps whatever it held before the
    /// call.
    /// </summary>
    public async Task SafeHandleHaExceptions(Func<Task> action, string? methodName = null)
    {
        try
        {
            await action.Invoke();
        }
        catch (ToneStatusException exception)
        {
            await _remoteControlClientHelper.DisplayToneStatusErrorAsync(exception);
        }
        catch (HearingSystemNotAvailableException exc)
        {
            _logger.LogError(exc, "HearingSystemNotAvailableException at - {MethodName}", methodName);
        }
        catch (AppBaseException exc)
        {
            _logger.LogError(exc, "AppBaseException at - {MethodName}", methodName);
        }
    }
}
