/*
 * Reads and switches the hearing system's headset mode (hands-free) through the headset-mode
 * extension of the Bluetooth hearing system, and decides whether the feature is offered.
 * StartServiceAsync computes the support answer and stores it in configuration if none is stored
 * yet. StopServiceAsync clears that stored answer. IsFeatureSupportedAsync returns the stored
 * answer before doing any fresh check. GetStateAsync queries the device once and keeps the result
 * in a field, and SetStateAsync overwrites that field only when the device reports success.
 * GetHandsFreeCurrentState turns the state into a localization key and returns an empty string
 * when anything throws.
 */
using Component.Branding.Abstractions.Constants;
using Component.Branding.Abstractions;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Devices;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Enums;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.Branding.Abstractions.Enums;
using Component.Contracts.Models;
using static RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions.HearingSystemExtension;
using static DRALADEX.Sidebar.Localization.LocalizationKeys;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace DRALADEX.Sidebar.Services
{
    public class HandsFreeService : IHandsFreeService
    {
        private readonly IHearingSystemProvider _hearingSystemProvider;
        private readonly IBrandingService _brandingService;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IConfigurationService _configurationService;
        private readonly ILogger<HandsFreeService> _logger;
        /// <summary>
        /// Set true only at the end of a start that passed the connection check. StopServiceAsync
        /// resets it, so a later start runs again.
        /// </summary>
        private bool _isServiceStarted = false;
        private Side MasterSide => _hearingSystemProvider.MasterSide;
        private IHearingSystem Bluetooth => _hearingSystemProvider.BleHearingSystem;
        private bool BluetoothConnected => _hearingSystemProvider.BluetoothConnected();
        /// <summary>
        /// Null when the provider reports Bluetooth as unavailable. Callers check
        /// BluetoothConnected and then dereference this with the null-forgiving operator.
        /// </summary>
        private IHeadsetModeExtension? HeadsetModeExtension
        {
            get
            {
                if (_hearingSystemProvider.BluetoothAvailable)
                    return Bluetooth.HeadsetMode();
                return null;
            }
        }

        /// <summary>
        /// Null until GetStateAsync or a successful SetStateAsync fills it. Nothing in this class
        /// clears it, so once set, GetStateAsync answers from it without asking the device.
        /// </summary>
        private HandsFreeState? _currentHandsFreeState;

        /// <summary>
        /// Used by GetHandsFreeCurrentState. A state missing from this dictionary would throw
        /// KeyNotFoundException, and that method catches it.
        /// </summary>
        private static readonly Dictionary<HandsFreeState, string> _handsFreeLocalizationKeyMapper = new()
        {
            { HandsFreeState.Active, HandsFreeActiveTitle },
            { HandsFreeState.SpeakerOnly, HandsFreeSpeakerOnlyTitle },
            { HandsFreeState.Inactive, HandsFreeInactiveTitle }
        };

        //Hands-Free feature will be supported for iOS/iPadOS 15.1 and above
        internal readonly Version SupportedIosVersion = new(15, 1);

        public HandsFreeService(
            IHearingSystemProvider hearingSystemProvider,
            IBrandingService brandingService,
            IDeviceInfo deviceInfo,
            IConfigurationService configurationService,
            ILogger<HandsFreeService> logger)
        {
            _hearingSystemProvider = hearingSystemProvider;
            _brandingService = brandingService;
            _deviceInfo = deviceInfo;
            _configurationService = configurationService;
            _logger = logger;
        }

        /// <summary>
        /// Does nothing while already started or while Bluetooth is disconnected. In those cases
        /// the started flag stays false.
        /// </summary>
        public async Task StartServiceAsync()
        {
            // If Service is already started or Bluetooth is not connected then return
            if (_isServiceStarted || !BluetoothConnected)
            {
                return;
            }

            _logger.LogInformation("Start HandsFree service");

            // Check and update configuration in case of app update
            if (await _configurationService.GetConfiguration<bool?>(ConfigurationKeys.IsHandsFreeSupported) == null)
            {
                // Runs only when nothing is stored. IsFeatureSupportedAsync then also reads null,
                // so it runs the branding, platform and device checks and returns a fresh answer,
                // which is saved here. Later calls read this saved value.
                await _configurationService.SetConfiguration<bool?>(ConfigurationKeys.IsHandsFreeSupported,
                    await IsFeatureSupportedAsync());
            }

            // Not reached on the disconnected early return, so a start attempted before connection
            // is retried on the next call.
            _isServiceStarted = true;
        }

        public async Task StopServiceAsync()
        {
            _logger.LogInformation("Stop HandsFree service");

            // Clearing the stored flag makes the next StartServiceAsync compute support again
            // instead of reusing the old answer.
            await _configurationService.SetConfiguration<bool?>(ConfigurationKeys.IsHandsFreeSupported, null);

            _isServiceStarted = false;
        }

        /// <summary>
        /// Check if the hands free feature is supported or not<br/>
        /// Check IsHandsFreeSupported value is Bluetooth device configuration first- if it is not null, return Bluetooth device configuration value<br />
        /// If value is not defined in Bluetooth device configuration, check Branding feature flag<br />
        /// If Bluetooth is not connected, device is not iOS or iOS version is not supported, then return as not supported
        /// </summary>
        public async Task<bool> IsFeatureSupportedAsync()
        {
            // Stays false when any gating condition fails, for example on Android or on iOS 15.0.
            bool isSupported = false;

            bool? isHandsFreeSupported =
                await _configurationService.GetConfiguration<bool?>(ConfigurationKeys.IsHandsFreeSupported);

            // A stored false is returned as well, so a saved "unsupported" answer skips every live
            // check.
            if (isHandsFreeSupported != null)
            {
                return (bool)isHandsFreeSupported;
            }

            // The branding flag is awaited first. The && chain then short-circuits, so the hearing
            // aid is queried only on iOS 15.1 or later with Bluetooth connected.
            if ((await _brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.HandsFree) ==
                 FeatureStatus.Enabled) && BluetoothConnected && _deviceInfo.Platform == DevicePlatform.iOS &&
                IsIosVersionSupported())
            {
                try
                {
                    // Support is asked of the master side only.
                    isSupported = await HeadsetModeExtension!.IsSupportedAsync(MasterSide);
                    _logger.LogInformation(
                        "HeadsetMode IsSupportedAsync() result is : {IsSupported}",
                        isSupported);
                }
                catch (Exception exception)
                {
                    _logger.LogError(exception, "IsSupportedAsync() => Exception at {ServiceName}", nameof(HandsFreeService));
                    // The failure is reported as unsupported but not stored here. Only
                    // StartServiceAsync writes the configuration value.
                    return false;
                }
            }

            return isSupported;
        }

        public async ValueTask<bool> IsStreamingActiveAsync()
        {
            // Unlike IsFeatureSupportedAsync, this throws instead of returning false when
            // disconnected.
            if (!BluetoothConnected)
            {
                throw new BluetoothNotConnectedException("Operation cannot be performed without Bluetooth connected");
            }

            var isActive = await HeadsetModeExtension!.IsStreamingActiveAsync();
            _logger.LogInformation(
                "HeadsetMode IsStreamingActiveAsync() result is : {IsStreamingActive}",
                isActive);
            return isActive;
        }

        public async Task<HandsFreeState> GetStateAsync()
        {
            // The cached state is returned before the connection check, so a cached value is
            // returned even while Bluetooth is disconnected.
            if (_currentHandsFreeState.HasValue)
            {
                return _currentHandsFreeState.Value;
            }

            if (!BluetoothConnected)
            {
                throw new BluetoothNotConnectedException("Operation cannot be performed without Bluetooth connected");
            }

            // Enabled headset mode on the master side means Active, otherwise SpeakerOnly. This
            // path never yields Inactive.
            var handsFreeState = await IsHeadsetModeActiveAsync()
                ? HandsFreeState.Active
                : HandsFreeState.SpeakerOnly;

            SetHandsFreeCurrentState(handsFreeState);

            _logger.LogInformation(
                "HeadsetMode GetStateAsync() result is : {HandsFreeState}",
                handsFreeState.ToString());
            return handsFreeState;
        }

        public async Task<bool> SetStateAsync(HandsFreeState handsFreeState)
        {
            if (!BluetoothConnected)
            {
                throw new BluetoothNotConnectedException("Operation cannot be performed without Bluetooth connected");
            }

            // Any state other than Active or SpeakerOnly, including Inactive, throws
            // NotSupportedException before any device call.
            var isUpdated = handsFreeState switch
            {
                HandsFreeState.Active => await EnableHeadsetMode(),
                HandsFreeState.SpeakerOnly => await DisableHeadsetMode(),
                _ => throw new NotSupportedException($"{handsFreeState} not supported")
            };

            _logger.LogInformation(
                "HeadsetMode SetStateAsync() result is : {IsUpdated}",
                isUpdated);

            // On failure the cache keeps its previous value, so GetStateAsync does not report a
            // state the device rejected.
            if (isUpdated)
                SetHandsFreeCurrentState(handsFreeState);

            return isUpdated;
        }

        public async Task<string> GetHandsFreeCurrentState()
        {
            try
            {
                var mappedValue = await GetStateAsync();
                return _handsFreeLocalizationKeyMapper[mappedValue];
            }
            catch (Exception exception)
            {
                // This also catches BluetoothNotConnectedException from GetStateAsync, so callers
                // get an empty string when disconnected and no cached state exists.
                _logger.LogError(exception, $"Exception in {nameof(GetHandsFreeCurrentState)}");
                return string.Empty;
            }
        }

        private void SetHandsFreeCurrentState(HandsFreeState handsFreeState)
        {
            _currentHandsFreeState = handsFreeState;
        }

        private ValueTask<bool> IsHeadsetModeActiveAsync()
        {
            return HeadsetModeExtension!.IsEnabledAsync(MasterSide, CancellationToken.None);
        }

        private Task<bool> EnableHeadsetMode()
        {
            // Enable and disable target ReceiverSide.Fitted, while reads and support checks use
            // MasterSide.
            return HeadsetModeExtension!.EnableAsync(CancellationToken.None, ReceiverSide.Fitted);
        }

        private Task<bool> DisableHeadsetMode()
        {
            return HeadsetModeExtension!.DisableAsync(CancellationToken.None, ReceiverSide.Fitted);
        }

        private bool IsIosVersionSupported()
        {
            // Rebuilding the version from major and minor drops build and revision. For example,
            // 15.0.2 becomes 15.0, which is below 15.1, and 15.1.3 becomes 15.1, which passes.
            return new Version(_deviceInfo.Version.Major, _deviceInfo.Version.Minor) >= SupportedIosVersion;
        }
    }
}
