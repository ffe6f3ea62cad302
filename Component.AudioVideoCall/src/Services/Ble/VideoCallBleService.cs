/*
 * Connects the hearing instrument Bluetooth LE system to the call. For TelecareBle pairings, it
 * subscribes to connection and battery notifications and republishes them through its own
 * BleConnectionStateChanged and HiBatteryLevelChanged events. SetupVideoCallBleServices must run
 * before CleanUpVideoCallBleServices, because both act only when the pairing type stored by setup
 * is TelecareBle. If no hearing system exists yet, setup waits on the provider's change event and
 * subscribes once one appears. On-demand reads of battery and connection state return fallback
 * values instead of throwing.
 */
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.VideoCall;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using BleConnectionState = Component.AudioVideoCall.Core.Models.BleConnectionState;

namespace Component.AudioVideoCall.Services.Ble
{
    public class VideoCallBleService : IVideoCallBleService
    {
        /// <summary>
        /// Fixed at construction, so later configuration changes do not reach this instance.
        /// </summary>
        private readonly int _hiLowBatteryThresholdInPercentage;
        private readonly IVideoCallAdapter _videoCallAdapter;
        private readonly ILogger<VideoCallBleService> _logger;
        private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
        /// <summary>
        /// Written by SetupVideoCallBleServices and read by cleanup, so cleanup acts only after a
        /// TelecareBle setup.
        /// </summary>
        private PairingType _pairingType;
        /// <summary>
        /// Set only for TelecareBle pairings; otherwise it keeps its earlier value, which is Left
        /// by default.
        /// </summary>
        private SideType _sideType;

        public PairingType PairingType => _pairingType;
        public SideType SideType => _sideType;

        public VideoCallBleService(IVideoCallAdapter videoCallAdapter,
                                    IVideoCallConfigurationService videoCallConfigurationService,
                                    ILogger<VideoCallBleService> videoCallLogger,
                                    IBleHearingSystemProvider bleHearingSystemProvider)
        {
            _videoCallAdapter = videoCallAdapter;
            _logger = videoCallLogger;
            _bleHearingSystemProvider = bleHearingSystemProvider;
            // Construction throws when the configuration service or its configuration is null.
            _hiLowBatteryThresholdInPercentage = SetHiLowBatteryThresholdInPercentage(videoCallConfigurationService);
        }

        /// <summary>
        /// Raised with Connected or Disconnected plus the side; this event never carries Unknown.
        /// </summary>
        public event Action<BleConnectionState, Side> BleConnectionStateChanged;
        /// <summary>
        /// Carries the raw percentage reported by the BLE library, with no threshold applied.
        /// </summary>
        public event Action<int, Side> HiBatteryLevelChanged;

        private static int SetHiLowBatteryThresholdInPercentage(IVideoCallConfigurationService videoCallConfigurationService)
        {
            if (videoCallConfigurationService == null)
            {
                throw new ArgumentNullException(nameof(videoCallConfigurationService));
            }

            if (videoCallConfigurationService.VideoCallConfiguration == null)
            {
                throw new InvalidOperationException("VideoCallConfiguration, Can't be Null");
            }
            return videoCallConfigurationService.VideoCallConfiguration.HiLowBatteryThresholdInPercentage;
        }

        public void SetupVideoCallBleServices()
        {
            _logger.LogInformation("SetupVideoCallBleServices START");
            // The pairing type is stored before the check so that cleanup later knows whether
            // there is anything to undo.
            var videoCallBleModel = _videoCallAdapter.GetVideoCallBleModel();
            _pairingType = videoCallBleModel.PairingType;
            _logger.LogInformation("PairingType: {PairingType}", _pairingType);

            // Other pairings get no BLE tracking: no subscriptions and no events.
            if (_pairingType != PairingType.TelecareBle)
            {
                return;
            }
            _sideType = videoCallBleModel.SideType;

            RegisterBleHearingSystemWithNotifications();
        }

        public void CleanUpVideoCallBleServices()
        {
            if (_pairingType != PairingType.TelecareBle)
            {
                return;
            }
            _logger.LogInformation("CleanUpVideoCallBleServices");
            // Removing a handler that was never added does nothing, so this is harmless when the
            // system already existed at setup.
            _bleHearingSystemProvider.BleHearingSystemChanged -= OnBleHearingSystemChanged;
            UnRegisterBleNotifications();
        }

        /// <summary>
        /// Get Hi value
        /// </summary>
        /// <returns>positive value if call was successful, -1 in case of error</returns>
        public async Task<int> GetHiBatteryLevelPercentageAsync(Side side)
        {
            _logger.LogInformation("GetHiBatteryLevelPercentageAsync for: {Side}", side);
            // With no hearing system yet, -1 signals failure instead of an exception.
            if (_bleHearingSystemProvider.BleHearingSystem == null)
            {
                return -1;
            }
            try
            {
                // CancellationToken.None means the caller cannot cancel this read; it ends only
                // when the library returns or throws.
                var batteryLevel = await _bleHearingSystemProvider.BleHearingSystem.Battery().GetBatteryLevelAsync(side, CancellationToken.None);
                _logger.LogInformation("BatteryLevel: {BatteryLevel_Percentage} Side: {Side}", batteryLevel.Percentage, side);
                return batteryLevel.Percentage;
            }
            catch (Exception exception)
            {
                // Any failure collapses to -1 and is logged at Information level.
                _logger.LogInformation("Exception in GetHiBatteryLevelPercentageAsync : {Exception}", exception);
                return -1;
            }
        }

        /// <summary>
        /// Returns Connected only for ConnectionStatus.Connected; any other status reads as
        /// Disconnected. A missing system also gives Disconnected, and an exception gives Unknown.
        /// </summary>
        public BleConnectionState GetBleConnectionState(Side side)
        {
            bool isHearingSystemNull = _bleHearingSystemProvider.BleHearingSystem == null;
            _logger.LogInformation("GetBleConnectionState for: {Side}", side);
            if (isHearingSystemNull)
            {
                return BleConnectionState.Disconnected;
            }
            try
            {
                var bleConnectionState = _bleHearingSystemProvider.BleHearingSystem.DeviceState().GetConnectionStatus(side);
                _logger.LogInformation("BleConnectionState: {BleConnectionState} Side: {Side}", bleConnectionState, side);
                return bleConnectionState == ConnectionStatus.Connected ? BleConnectionState.Connected : BleConnectionState.Disconnected;
            }
            catch (Exception exception)
            {
                _logger.LogError("Exception in GetBleConnectionState : {Exception}", exception);
                return BleConnectionState.Unknown;
            }
        }

        private void RegisterBleHearingSystemWithNotifications()
        {
            bool isHearingSystemNull = _bleHearingSystemProvider.BleHearingSystem == null;
            // Without a system yet, this subscribes to the provider and defers notification setup
            // until OnBleHearingSystemChanged sees one.
            if (isHearingSystemNull)
            {
                _logger.LogInformation("BleHearingSystem is NULL. Register for BleHearingSystemChanged");
                _bleHearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;
                return;
            }

            _logger.LogInformation("BleHearingSystem is NOT null");
            // When the system already exists, no initial connection event is raised, so current
            // states must be read through GetBleConnectionState.
            RegisterBleNotifications();
        }

        private void OnBleHearingSystemChanged(object sender, BleHearingSystemChangedEventArgs e)
        {
            // A null new system is ignored, and the handler stays subscribed until a real one
            // arrives.
            if (e.NewHearingSystem != null)
            {
                _logger.LogInformation("OnBleHearingSystemCreated : NotifyConnectionStateChanged");
                // Unsubscribing first makes this a one-time handoff, so the notification handlers
                // are not attached twice by a later change.
                _bleHearingSystemProvider.BleHearingSystemChanged -= OnBleHearingSystemChanged;
                RegisterBleNotifications();
                // Announces the configured sides as Connected when the system arrives, without
                // querying their actual status.
                NotifyConnectionStateChangedDependingOnHearingInstrumentSide();
            }
        }

        /// <summary>
        /// Both raises two events, Left then Right; None raises nothing.
        /// </summary>
        private void NotifyConnectionStateChangedDependingOnHearingInstrumentSide()
        {
            if (_sideType == SideType.Left || SideType.Both == _sideType)
            {
                NotifyConnectionStateChanged(ConnectionStatus.Connected, Side.Left);
            }
            if (SideType.Right == _sideType || SideType.Both == _sideType)
            {
                NotifyConnectionStateChanged(ConnectionStatus.Connected, Side.Right);
            }
        }

        private void RegisterBleNotifications()
        {
            _logger.LogInformation("RegisterBleNotifications");
            // The null check makes this do nothing when no system is present.
            if (_bleHearingSystemProvider.BleHearingSystem != null)
            {
                _bleHearingSystemProvider.BleHearingSystem.DeviceState().ConnectionStatusChanged += OnHiConnectionStatusChanged;
                _bleHearingSystemProvider.BleHearingSystem.Battery().BatteryLevelChanged += OnBatteryLevelChanged;
            }
        }

        /// <summary>
        /// Must detach the same handler methods that RegisterBleNotifications attached, or the
        /// unsubscribe has no effect.
        /// </summary>
        private void UnRegisterBleNotifications()
        {
            _logger.LogInformation("UnRegisterBleNotifications");
            if (_bleHearingSystemProvider.BleHearingSystem != null)
            {
                _bleHearingSystemProvider.BleHearingSystem.DeviceState().ConnectionStatusChanged -= OnHiConnectionStatusChanged;
                _bleHearingSystemProvider.BleHearingSystem.Battery().BatteryLevelChanged -= OnBatteryLevelChanged;
            }
        }

        private void OnHiConnectionStatusChanged(object sender, ConnectionStatusChangedArgs connectionStatusChangeArgs)
        {
            // Null event arguments are dropped without raising anything.
            if (connectionStatusChangeArgs == null)
            {
                return;
            }
            _logger.LogInformation("HiConnectionStatusChanged: {ConnectionStatusChangeArgs_ConnectionStatus} , Side: {ConnectionStatusChangeArgs_Side}", connectionStatusChangeArgs.ConnectionStatus, connectionStatusChangeArgs.Side);
            NotifyConnectionStateChanged(connectionStatusChangeArgs.ConnectionStatus, connectionStatusChangeArgs.Side);
        }

        private void NotifyConnectionStateChanged(ConnectionStatus connectionState, Side side)
        {
            // Every status other than Connected becomes Disconnected.
            BleConnectionState bleConnectionState = BleConnectionState.Disconnected;
            if (connectionState == ConnectionStatus.Connected)
            {
                bleConnectionState = BleConnectionState.Connected;
            }
            // The null-conditional call skips raising the event when nobody is subscribed.
            BleConnectionStateChanged?.Invoke(bleConnectionState, side);
        }

        private void OnBatteryLevelChanged(object sender, BatteryLevelChangedArgs batteryLevelChangedArgs)
        {
            if (batteryLevelChangedArgs == null)
            {
                return;
            }

            _logger.LogInformation("BatteryLevelChanged: {BatteryLevelChangedArgs_LevelInPercent} , Side: {BatteryLevelChangedArgs_Side}", batteryLevelChangedArgs.LevelInPercent, batteryLevelChangedArgs.Side);
            // Forwards the percentage unchanged; GetHiBatteryLevel is what classifies it.
            HiBatteryLevelChanged?.Invoke(batteryLevelChangedArgs.LevelInPercent, batteryLevelChangedArgs.Side);
        }

        /// <summary>
        /// Values at or above the threshold are Normal: with a threshold of 20, 20 is Normal and 19
        /// is Low. The -1 error value from GetHiBatteryLevelPercentageAsync is Low whenever the
        /// threshold is 0 or more.
        /// </summary>
        public HiBatteryLevel GetHiBatteryLevel(int batteryInPercentage)
        {
            return batteryInPercentage >= _hiLowBatteryThresholdInPercentage ? HiBatteryLevel.Normal : HiBatteryLevel.Low;
        }
    }
}
