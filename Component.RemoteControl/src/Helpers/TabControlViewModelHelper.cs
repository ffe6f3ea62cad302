/*
 * Tells the remote control tabs which features the connected hearing system offers: directional
 * hearing, tinnitus, sound balance, streaming and CROS/BiCROS. It also reports the sound balance
 * feature status and opens program selection. It extends BaseHelper to reuse the shared hearing
 * system provider and logger. The tinnitus and sound balance checks turn hearing-system and
 * AppBaseException errors into false, while the directional hearing, CROS and feature status calls
 * let errors through. The streaming check caches its last answer in configuration so it can still
 * answer while Bluetooth is disconnected.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Constants;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using Microsoft.Extensions.Logging;
using NonSafeException = RENBEVIA.Foundation.General.AppBaseException;

namespace Component.RemoteControl.Helpers
{
    internal class TabControlViewModelHelper : BaseHelper, ITabControlViewModelHelper
    {
        private readonly ICrosVolumeService _crosVolumeService;
        private readonly ITinnitusVolumeService _tinnitusVolumeService;
        private readonly ISoundBalanceService _soundBalanceService;
        private readonly IConfigurationService _configurationService;
        private readonly INavigationService _navigationService;
        private readonly IStreamService _streamService;
        private readonly IDirectionalHearingService _directionalHearingService;
        private readonly IProgramService _programService;

        public TabControlViewModelHelper(ICrosVolumeService crosVolumeService, IHearingSystemProvider hearingSystemProvider, ITinnitusVolumeService tinnitusVolumeService, ISoundBalanceService soundBalanceService, ILogger<TabControlViewModelHelper> logger, IConfigurationService configurationService, IStreamService streamService, INavigationService navigationService, IDirectionalHearingService directionalHearingService, IProgramService programService) : base(hearingSystemProvider, logger)
        {
            _crosVolumeService = crosVolumeService;
            _tinnitusVolumeService = tinnitusVolumeService;
            _soundBalanceService = soundBalanceService;
            _configurationService = configurationService;
            _navigationService = navigationService;
            _streamService = streamService;
            _directionalHearingService = directionalHearingService;
            _programService = programService;
        }

        public async Task<bool> IsDirectionalHearingSupported()
        {
            // First resolves the master side's current program id, then asks whether directional
            // hearing is supported in that program. Errors from either awaited call reach the
            // caller.
            return await _directionalHearingService.IsDirectionalHearingSupported(await _programService.GetCurrentProgramIdAsync(HearingSystemProvider.MasterSide));
        }

        public async Task<bool> IsTinnitusSupported()
        {
            // Starts as false so that a caught failure below returns false.
            var isTinnitusSupported = false;
            try
            {
                isTinnitusSupported = await _tinnitusVolumeService.IsSupportedAsync(HearingSystemProvider.MasterSide);
                Logger.LogInformation($"{nameof(IsTinnitusSupported)} - {{IsTinnitusSupported}}, for Side : {{HearingSystemProvider_MasterSide}}", isTinnitusSupported, HearingSystemProvider.MasterSide);
            }
            catch (HearingSystemNotAvailableException ex)
            {
                Logger.LogError(ex, $"{nameof(IsTinnitusSupported)} | No Hearing system is available");
            }
            catch (NonSafeException ex)
            {
                Logger.LogError(ex, $"AppBaseException - {nameof(IsTinnitusSupported)}()");
            }

            return isTinnitusSupported;
        }

        public async Task<bool> IsSoundBalanceSupported()
        {
            // Sound balance counts as supported only if every side supports it. The loop returns
            // false at the first side that reports no support or whose query fails; for example,
            // left true and right throwing gives false.
            foreach (var side in HearingSystemProvider.Sides)
            {
                var isSbSupported = false;
                try
                {
                    isSbSupported = await _soundBalanceService.IsSupportedAsync(side);
                    Logger.LogInformation("IsSoundBalanceSupported() - {IsSbSupported}, for Side : {Side}", isSbSupported, side);
                }
                catch (HearingSystemNotAvailableException ex)
                {
                    Logger.LogError(ex, $"{nameof(IsSoundBalanceSupported)} | No Hearing system is available");
                }
                catch (NonSafeException ex)
                {
                    Logger.LogError(ex, $"AppBaseException - {nameof(IsSoundBalanceSupported)}()");
                }

                if (!isSbSupported)
                {
                    return false;
                }
            }

            // Reached only when no side failed; with an empty Sides list the loop never runs and
            // the result is true.
            return true;
        }

        public async Task<FeatureStatus> GetSoundBalanceFeatureStatus()
        {
            // Application-level status, queried without a side and not guarded, so errors
            // propagate.
            var featureStatus = await _soundBalanceService.GetSoundBalanceFeatureStatus();
            Logger.LogInformation($"{nameof(GetSoundBalanceFeatureStatus)}() - Application feature status is {{FeatureStatus}}", featureStatus);
            return featureStatus;
        }

        public async Task<bool> IsStreamingSupported()
        {
            //Bonded streaming devices will be cleared only if all the hearing instruments are removed from phone and when user open remote control again.
            //So if hearing system is not connected we don't know streaming status. Hence using cached streaming support status.
            if (HearingSystemProvider.BluetoothConnected() == false)
            {
                // When disconnected, returns the cached IsStreamingDeviceBonded value if one was
                // ever stored; with nothing cached the answer is false.
                if (await _configurationService.ContainsConfiguration<bool>(InternalConfigurationKeys.IsStreamingDeviceBonded))
                {
                    var isStreamingSupportedCachedValue = await _configurationService.GetConfiguration<bool>(InternalConfigurationKeys.IsStreamingDeviceBonded);
                    Logger.LogInformation($"From Cached, {nameof(IsStreamingSupported)}() - {{IsStreamingDeviceBonded}}", isStreamingSupportedCachedValue);
                    return isStreamingSupportedCachedValue;
                }

                return false;
            }

            // While connected, sides are checked in order. The first side that reports a phone
            // clip or at least one TV box makes the answer true. Both outcomes are written to the
            // cache so the disconnected branch can reuse them.
            foreach (var side in HearingSystemProvider.Sides)
            {
                var bondedAccessories = await _streamService.GetAvailableDevicesAsync(side);
                // A null result for a side is skipped rather than treated as an error.
                if (bondedAccessories is not null)
                {
                    if (bondedAccessories.PhoneClipAvailable || bondedAccessories.NumberOfTvBoxes > 0)
                    {
                        await _configurationService.SetConfiguration(InternalConfigurationKeys.IsStreamingDeviceBonded, true);
                        return true;
                    }
                }
            }

            // No side reported a streaming accessory, or every side returned null, so false is
            // cached.
            await _configurationService.SetConfiguration(InternalConfigurationKeys.IsStreamingDeviceBonded, false);
            return false;
        }

        public async Task<bool> IsCrosBiCrosSupported()
        {
            // Unlike the other checks, this one takes no side argument and catches nothing.
            return await _crosVolumeService.IsSupportedAsync();
        }

        public Task NavigateToProgramSelectionPage()
        {
            // Navigates by a route path string rather than by the view name alone, unlike the mode
            // list navigation.
            return _navigationService.NavigateAsync("Component.RemoteControl/view/programlistingview");
        }

    }
}
