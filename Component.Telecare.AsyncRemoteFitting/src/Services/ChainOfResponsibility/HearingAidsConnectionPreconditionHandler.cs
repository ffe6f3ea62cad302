/*
 * Precondition step that passes only when every side of the hearing system reports
 * ConnectionStatus.Connected. It logs each side's status. If any side is not connected, it sets
 * ErrorType.HearingAidsNotConnected and returns false. An exception while reading sides or
 * statuses is logged and returns false without setting any ErrorType, so callers see no error
 * reason for that case.
 */
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Microsoft.Extensions.Logging;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;

public class HearingAidsConnectionPreconditionHandler : IPreconditionHandler
{
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly ILogger<HearingAidsConnectionPreconditionHandler> _logger;
    private IPreconditionHandler? _next;

    public HearingAidsConnectionPreconditionHandler(bool checkPrecondition, IBleHearingSystemProvider bleHearingSystemProvider, ILogger<HearingAidsConnectionPreconditionHandler> logger)
    {
        CheckPrecondition = checkPrecondition;
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _logger = logger;
    }

    public bool CheckPrecondition { get; }

    public void SetNext(IPreconditionHandler next)
    {
        _next = next;
    }

    public Task<bool> Handle(PreconditionsContext preconditionsContext)
    {
        if (preconditionsContext is null)
            return Task.FromResult(false);
        if (CheckPrecondition == false)
            return _next?.Handle(preconditionsContext) ?? Task.FromResult(true);

        // Starts true and is AND-ed with each side's result. For example, left Connected and right
        // anything else ends false. An empty Sides collection leaves it true, and the chain
        // continues.
        var isConnected = true;

        try
        {
            // A null BleHearingSystem or Sides throws here and lands in the catch. DeviceState()
            // is called afresh for every side.
            _bleHearingSystemProvider.BleHearingSystem.Sides.ToList().ForEach((side) =>
            {
                var status = _bleHearingSystemProvider.BleHearingSystem.DeviceState().GetConnectionStatus(side);

                _logger.LogInformation("Telecare async remote fitting - Connection status for {Side} : {Status}", side, status);

                isConnected &= status == ConnectionStatus.Connected;
            });

            if (isConnected)
            {
                // The next handler's task is returned, not awaited. The catch below therefore only
                // sees exceptions thrown before that task is handed back, not faults inside an
                // asynchronous next step.
                return _next?.Handle(preconditionsContext) ?? Task.FromResult(true);
            }

            preconditionsContext.ErrorType = ErrorType.HearingAidsNotConnected;
            _logger.LogError("Telecare async remote fitting - Hearing Aids connection precondition failed.");
            return Task.FromResult(false);

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Telecare async remote fitting - Error while fetching HAs connection status : {Exception}", ex.Message);
            return Task.FromResult(false);
        }
    }
}
