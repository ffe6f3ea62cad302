/*
 * Answers yes/no capability questions about the connected hearing system: whether volume can be
 * adjusted per side, and whether any program supports tinnitus or sound balance. Each of these
 * three questions is asked of the master side only. Each of them logs its answer and turns a
 * HearingSystemNotAvailableException or an AppBaseException, aliased here as NonSafeException,
 * into false. The directional hearing check instead asks about the current program and lets its
 * errors through.
 */
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using NonSafeException = RENBEVIA.Foundation.General.AppBaseException;

namespace Component.RemoteControl.Helpers
{
    internal class InformationProvider : IInformationProvider
    {
        private readonly IHearingSystemProvider _hearingSystemProvider;
        private readonly ILogger<InformationProvider> _logger;
        private readonly IVolumeService _volumeService;
        private readonly ISoundBalanceService _soundBalanceService;
        private readonly ITinnitusVolumeService _tinnitusVolumeService;
        private readonly IDirectionalHearingService _directionalHearingService;

        public InformationProvider(IHearingSystemProvider hearingSystemProvider, ILogger<InformationProvider> logger, IVolumeService volumeService, ISoundBalanceService soundBalanceService, ITinnitusVolumeService tinnitusVolumeService, IDirectionalHearingService directionalHearingService)
        {
            _hearingSystemProvider = hearingSystemProvider;
            _logger = logger;
            _volumeService = volumeService;
            _soundBalanceService = soundBalanceService;
            _tinnitusVolumeService = tinnitusVolumeService;
            _directionalHearingService = directionalHearingService;
        }

        /// <summary>
        /// Returns the volume service's answer for the master side. The result is false both when
        /// the side cannot adjust independently and when the query fails, so callers cannot tell
        /// these two cases apart.
        /// </summary>
        public async Task<bool> IsVolumeControlDecoupled()
        {
            try
            {
                var canAdjustIndependently = await _volumeService.CanAdjustIndependentlyAsync(_hearingSystemProvider.MasterSide);
                _logger.LogInformation("IsVolumeControlDecoupled(), Can adjust volume {CanAdjust} ", canAdjustIndependently);
                return canAdjustIndependently;
            }
            catch (HearingSystemNotAvailableException ex)
            {
                // No hearing system is connected: the error is logged and execution falls through
                // to the false result below.
                _logger.LogError(ex, $"IsVolumeControlDecoupled | No Hearing system is available");
            }
            catch (NonSafeException ex)
            {
                // Any other AppBaseException is logged the same way. Exceptions of other types are
                // not caught and reach the caller.
                _logger.LogError(ex, "AppBaseException : IsVolumeControlDecoupled");
            }

            // Reached only after one of the catch blocks above has run.
            return false;
        }

        public async Task<bool> IsAnyProgramSupportsTinnitus()
        {
            try
            {
                // The query goes to the master side only; the other side is not consulted.
                var isSupported = await _tinnitusVolumeService.IsSupportedInAnyProgram(_hearingSystemProvider.MasterSide);
                _logger.LogInformation("IsAnyProgramSupportsTinnitus(), isSupported  {IsSupported} ", isSupported);
                return isSupported;
            }
            catch (HearingSystemNotAvailableException ex)
            {
                _logger.LogError(ex, $"IsAnyProgramSupportsTinnitus | No Hearing system is available");
            }
            catch (NonSafeException ex)
            {
                _logger.LogError(ex, "AppBaseException : IsAnyProgramSupportsTinnitus");
            }

            // Same fallback as the volume check: a caught failure reads as not supported.
            return false;
        }

        public async Task<bool> IsAnyProgramSupportsSoundBalance()
        {
            try
            {
                // Follows the same master-side query, logging and fallback as the tinnitus check
                // above.
                var madeInSoundBalanceSupported = await _soundBalanceService.IsSupportedInAnyProgram(_hearingSystemProvider.MasterSide);
                _logger.LogInformation("IsAnyProgramSupportsSoundBalance(), Is Sound balance supported {IsSupported}", madeInSoundBalanceSupported);
                return madeInSoundBalanceSupported;
            }
            catch (HearingSystemNotAvailableException ex)
            {
                _logger.LogError(ex, $"IsAnyProgramSupportsSoundBalance | No Hearing system is available");
            }
            catch (NonSafeException ex)
            {
                _logger.LogError(ex, "AppBaseException  : IsAnyProgramSupportsSoundBalance");
            }

            return false;
        }

        /// <summary>
        /// Has no try/catch, so service failures reach the caller. It passes ProgramId.Current
        /// instead of first fetching the master side's program id, as the tab control helper does.
        /// </summary>
        public Task<bool> IsDirectionalHearingSupported()
        {
            return _directionalHearingService.IsDirectionalHearingSupported(ProgramId.Current);
        }
    }
}
