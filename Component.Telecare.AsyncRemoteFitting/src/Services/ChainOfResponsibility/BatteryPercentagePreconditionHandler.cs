/*
 * One link in a chain of precondition checks: it reads the battery level of every connected
 * hearing aid side and passes the context on only if all levels are above the minimum. A disabled
 * handler falls through to the next link, and the last link in the chain returns true. On a low
 * battery it records BatteryPercentageNotEnough in the shared context and stops the chain with
 * false.
 */
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility
{
    public class BatteryPercentagePreconditionHandler : IPreconditionHandler
    {
        private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
        private readonly ILogger<BatteryPercentagePreconditionHandler> _logger;
        /// <summary>
        /// Inclusive threshold: a side at exactly 25 fails, so each side must be above 25. For
        /// example, left 40 and right 25 fails because of the right side.
        /// </summary>
        private const int _minimumBatteryPercentage = 25;

        public bool CheckPrecondition { get; }

        public BatteryPercentagePreconditionHandler(bool checkPrecondition, IBleHearingSystemProvider bleHearingSystemProvider, ILogger<BatteryPercentagePreconditionHandler> logger)
        {
            CheckPrecondition = checkPrecondition;
            _bleHearingSystemProvider = bleHearingSystemProvider;
            _logger = logger;
        }

        private IPreconditionHandler? _next;

        public void SetNext(IPreconditionHandler next) { _next = next; }

        public async Task<bool> Handle(PreconditionsContext preconditionsContext)
        {
            if (preconditionsContext is null)
                return false;

            // When disabled, the check is skipped and the next handler in the chain is called.
            if (!CheckPrecondition)
                return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));

            // Assume it is correct by default. It can be overwritten by every HA battery level if considered wrong
            bool isBatteryPercentageCorrect = true;

            try
            {
                var sides = _bleHearingSystemProvider.BleHearingSystem.Sides.ToList();

                // The loop does not stop at the first low side, so every low side is logged before
                // the result is decided. With no connected sides the flag stays true and the check
                // passes.
                foreach (var side in sides)
                {
                    var hearingAidBatteryLevel = await _bleHearingSystemProvider.BleHearingSystem.Battery().GetBatteryLevelAsync(side);
                    if (hearingAidBatteryLevel.Percentage <= _minimumBatteryPercentage)
                    {
                        _logger.LogInformation("Telecare async remote fitting - Battery percentage for {Side} : {Percentage}%", side, hearingAidBatteryLevel);
                        isBatteryPercentageCorrect = false;
                    }
                }

                if (isBatteryPercentageCorrect)
                    return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));

                preconditionsContext.ErrorType = ErrorType.BatteryPercentageNotEnough;
                _logger.LogError("Telecare async remote fitting - Battery percentage precondition failed.");
                return await Task.FromResult(false);

            }
            catch (Exception exception)
            {
                // A failure while reading any side stops the chain with false but, unlike the
                // low-battery path, leaves ErrorType in the context unchanged.
                _logger.LogError(exception, "Telecare async remote fitting - Error while fetching HAs battery level : {Exception}", exception.Message);
                return await Task.FromResult(false);
            }
        }
    }
}
