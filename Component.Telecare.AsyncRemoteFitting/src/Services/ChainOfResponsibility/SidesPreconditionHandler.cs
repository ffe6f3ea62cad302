/*
 * Precondition step that fails with ErrorType.SidesNotAvailable when the hearing system or its
 * Sides is null, and otherwise returns the next handler's result, or true when last. It guards the
 * connection step that follows it in the hearing-aid chain.
 */
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Microsoft.Extensions.Logging;
using Component.HearingAidConnection.Abstractions;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;

public class SidesPreconditionHandler : IPreconditionHandler
{
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly ILogger<SidesPreconditionHandler> _logger;
    private IPreconditionHandler? _next;

    public SidesPreconditionHandler(bool checkPrecondition, IBleHearingSystemProvider bleHearingSystemProvider, ILogger<SidesPreconditionHandler> logger)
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

        // The null-conditional covers both a null BleHearingSystem and a null Sides. An empty but
        // non-null Sides passes this check. A null provider is not guarded and throws out of
        // Handle.
        if (_bleHearingSystemProvider.BleHearingSystem?.Sides is null)
        {
            preconditionsContext.ErrorType = ErrorType.SidesNotAvailable;
            _logger.LogError("Telecare async remote fitting - Sides precondition failed.");
            return Task.FromResult(false);
        }

        return _next?.Handle(preconditionsContext) ?? Task.FromResult(true);
    }
}
