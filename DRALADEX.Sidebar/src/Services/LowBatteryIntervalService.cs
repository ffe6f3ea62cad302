/*
 * Reads the low-battery beep interval from the master-side hearing aid and gives it to the
 * settings screen as an integer. When the device value is unknown, it falls back to the selection
 * kept by the configuration glue. GetLowBatteryIntervalAsync turns a missing side, a disconnected
 * side or any exception into BeepInterval.Unknown. GetLowBatteryIntervalIndex casts any other
 * value straight to int. GetLowBatteryIntervalNum is a separate lookup from index to number in a
 * fixed table, and returns 0 for an index outside it. Whether the setting is enabled depends only
 * on the connection state.
 */
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Glue;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace DRALADEX.Sidebar.Services
{
    public class LowBatteryIntervalService : ILowBatteryIntervalService
    {
        private readonly IHearingSystemProvider _hearingSystemProvider;

        private readonly ILocalizationService _localizationService;

        private readonly IConnectionStateProvider _connectionStateProvider;

        private readonly IConfigurationManagerGlue _configurationManagerGlue;

        private readonly ILogger<LowBatteryIntervalService> _logger;

        /// <summary>
        /// Index to value: 0→1, 1→3, 2→5, 3→7. Only GetLowBatteryIntervalValue reads it.
        /// </summary>
        private readonly int[] _lowBatteryIntervalValues = [1, 3, 5, 7];

        public LowBatteryIntervalService(IHearingSystemProvider hearingSystemProvider,
            ILocalizationService localizationService,
            IConnectionStateProvider connectionStateProvider,
            IConfigurationManagerGlue configurationManagerGlue,
            ILogger<LowBatteryIntervalService> logger)
        {
            _localizationService = localizationService;
            _hearingSystemProvider = hearingSystemProvider;
            _connectionStateProvider = connectionStateProvider;
            _configurationManagerGlue = configurationManagerGlue;
            _logger = logger;
        }
        
        /// <summary>
        /// The device value is returned as the enum's integer value. It is not looked up in
        /// _lowBatteryIntervalValues.
        /// </summary>
        public async Task<int> GetLowBatteryIntervalIndex()
        {
            var lowBatteryInterval =
                await GetLowBatteryIntervalAsync(CancellationToken.None);

            if (lowBatteryInterval == BeepInterval.Unknown)
            {
                _logger.LogWarning($"Low Battery Interval is unknown, setting to default.");
                // Every failure in GetLowBatteryIntervalAsync ends here, not only an unknown
                // interval reported by the device.
                return _configurationManagerGlue.LowBatteryIntervalTimeSelected;
            }

            return (int)lowBatteryInterval;
        }

        /// <summary>
        /// Gets the low battery callout settings from the device
        /// </summary>
        private async Task<BeepInterval> GetLowBatteryIntervalAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Side existence is checked before connection, and each check logs its own reason
                // before returning Unknown.
                if (!_hearingSystemProvider.HasSide(_hearingSystemProvider.MasterSide))
                {
                    _logger.LogInformation(
                        $"Cannot update low battery interval as side does not exist.");
                    return BeepInterval.Unknown;
                }

                if (!_hearingSystemProvider.BluetoothConnected(_hearingSystemProvider.MasterSide))
                {
                    _logger.LogInformation(
                        "Cannot update low battery interval as side is not connected.");
                    return BeepInterval.Unknown;
                }

                var batteryFeature = _hearingSystemProvider.BleHearingSystem.Battery();
                var lowBatteryInterval = await batteryFeature
                    .GetLowBatteryBeepIntervalAsync(_hearingSystemProvider.MasterSide, cancellationToken);

                return lowBatteryInterval;
            }
            catch (Exception exception)
            {
                // Exceptions are turned into Unknown so the caller falls back to the stored
                // selection instead of failing.
                _logger.LogError(exception, "Exception occurred while getting low battery interval.");
                return BeepInterval.Unknown;
            }
        }

        public bool IsLowBatteryIntervalEnabled()
        {
            // Any state other than Connected disables the setting.
            return _connectionStateProvider.ConnectionState == ConnectionState.Connected;
        }

        public int GetLowBatteryIntervalNum(int value)
        {
            return GetLowBatteryIntervalValue(value);
        }

        public string GetLowBatteryIntervalString()
        {
            return _localizationService.GetLocalizedString(Localization.LocalizationKeys.Interval);
        }

        private int GetLowBatteryIntervalValue(int lowBatteryIntervalIndex)
        {
            try
            {
                // An index outside 0–3, for example 4 or -1, throws IndexOutOfRangeException,
                // which the catch turns into 0.
                return _lowBatteryIntervalValues[lowBatteryIntervalIndex];
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
