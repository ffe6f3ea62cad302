/*
 * Reads the power-on delay from the master-side hearing aid for the settings screen, and falls
 * back to the selection kept by the configuration glue when the value is unknown.
 * GetPowerOnDelayAsync returns Delay.Unknown in four cases: the master side does not exist, it is
 * not connected, it reports that it cannot give the delay, or any step throws.
 * GetPowerOnDelayIndex casts any other value to int. GetPowerOnDelayIntervalNum maps an index to a
 * number from a fixed table, and returns 0 outside it. The setting is enabled only while the
 * connection state is Connected.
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
    public class PowerOnDelayService : IPowerOnDelayService
    {
        private readonly IHearingSystemProvider _hearingSystemProvider;
        private readonly ILocalizationService _localizationService;
        private readonly IConnectionStateProvider _connectionStateProvider;
        private readonly IConfigurationManagerGlue _configurationManagerGlue;
        private readonly ILogger<PowerOnDelayService> _logger;
        /// <summary>
        /// Index to value: 0→0, 1→6, 2→12, 3→18. Only GetPowerOndelayValue reads it.
        /// </summary>
        private readonly int[] _powerOnDelayValues = [0,6,12,18];

        public PowerOnDelayService(IHearingSystemProvider hearingSystemProvider,
            ILocalizationService localizationService,
            IConnectionStateProvider connectionStateProvider,
            IConfigurationManagerGlue configurationManagerGlue,
            ILogger<PowerOnDelayService> logger)
        {
            _localizationService = localizationService;
            _hearingSystemProvider = hearingSystemProvider;
            _connectionStateProvider = connectionStateProvider;
            _configurationManagerGlue = configurationManagerGlue;
            _logger = logger;
        }
        
        public async Task<int> GetPowerOnDelayIndex()
        {
            var powerOnDelayIntervalInSeconds =
                await GetPowerOnDelayAsync(CancellationToken.None);
            // Every failure in GetPowerOnDelayAsync reaches this fallback, whatever its cause.
            if (powerOnDelayIntervalInSeconds == Delay.Unknown)
            {
                _logger.LogWarning(
                    $"Cannot update power on delay as side does not exist.");
                return _configurationManagerGlue.PowerOnDelayIntervalSelected;
            }

            // The enum's integer value is returned as is. It is not looked up in
            // _powerOnDelayValues.
            return (int)powerOnDelayIntervalInSeconds;
        }

        /// <summary>
        /// Gets the power on delay value from device
        /// </summary>
        private async Task<Delay> GetPowerOnDelayAsync(
            CancellationToken cancellationToken)
        {
            try
            {
                // Side existence is checked before connection.
                if (!_hearingSystemProvider.HasSide(_hearingSystemProvider.MasterSide))
                {
                    _logger.LogInformation(
                        $"Cannot update power on delay as side does not exist.");
                    return Delay.Unknown;
                }
                
                if (!_hearingSystemProvider.BluetoothConnected(_hearingSystemProvider.MasterSide))
                {
                    _logger.LogInformation(
                        "Cannot update power on delay as side does not exist.");
                    return Delay.Unknown;
                }

                // The capability query runs before the read, so a device that cannot report the
                // delay gives Unknown instead of a failed read.
                if (await _hearingSystemProvider.BleHearingSystem.Battery()
                        .CanGetPowerOnDelayAsync(_hearingSystemProvider.MasterSide, cancellationToken))
                {
                    return await _hearingSystemProvider.BleHearingSystem.Battery().GetPowerOnDelayAsync(
                        _hearingSystemProvider.MasterSide, cancellationToken);
                }

                _logger.LogInformation(
                    "Cannot update power on delay as side does not exist.");
                return Delay.Unknown;
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Exception occurred while getting power on delay.");
                // Exceptions from either device call become Unknown, so the caller falls back to
                // the stored selection.
                return Delay.Unknown;
            }
        }

        public bool IsPowerOnDelayEnabled()
        {
            // Any state other than Connected disables the setting.
            return _connectionStateProvider.ConnectionState == ConnectionState.Connected;
        }

        public int GetPowerOnDelayIntervalNum(int value)
        {
            return GetPowerOndelayValue(value);
        }

        public string GetPowerOndelayIntervalString()
        {
            return _localizationService.GetLocalizedString(Localization.LocalizationKeys.PodIntervalHint);
        }

        private int GetPowerOndelayValue(int powerOnDelayIndex)
        {
            try
            {
                // An index outside 0–3, for example 5, throws IndexOutOfRangeException, which the
                // catch turns into 0.
                return _powerOnDelayValues[powerOnDelayIndex];
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
