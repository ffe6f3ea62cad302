/*
 * Supplies the serial numbers of the connected hearing aids and whether they are valid, using
 * stored configuration first and the connected Bluetooth hearing system as a fallback. Validity is
 * cached in configuration under IsHearingAidsSerialNumberValid; once it is true, later checks
 * return true without looking at the numbers. Each change of the connection state to Connected
 * triggers a refresh of the serial numbers.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.Contracts;
using Component.HaDataProvider.Models;
using Component.HearingAidConnection.Abstractions;

namespace Component.HaDataProvider.Services
{
    /// <summary>
    /// Service to read the serial number of the connected hearing aids device
    /// </summary>
    public class HearingAidsDetailsService : IHearingAidsDetailsService
    {
        private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
        private readonly IConfigurationService _configurationService;

        public HearingAidsDetailsService(IBleHearingSystemProvider bleHearingSystemProvider, IConfigurationService configurationService, IConnectionStateProvider connectionStateProvider)
        {
            _bleHearingSystemProvider = bleHearingSystemProvider;
            _configurationService = configurationService;
            if (connectionStateProvider != null)
            {
                connectionStateProvider.ConnectionStateChanged += HandleConnectionStatusChanged;
            }
        }

        /// <inheritdoc/>
        public async Task<HearingAidsDetails> GetHearingAidsSerialNumbersAsync()
        {
            var serialNumbersFromConfiguration = await GetSerialNumberFromConfigurationAsync();

            var areSerialNumberValid = await VerifyHearingAidsSerialNumbers(serialNumbersFromConfiguration.LeftSerialNumber, serialNumbersFromConfiguration.RightSerialNumber);

            // When the stored numbers fail verification, they are read from the device, stored,
            // verified again, and that result is returned. For example, a left-only system with no
            // stored left number fails here; the device's left number is then saved and, if
            // non-empty, passes and the flag is stored as true.
            if (!areSerialNumberValid)
            {
                return await ReadSerialNumberAndStoreInConfigurationAsync(_bleHearingSystemProvider.BleHearingSystem);
            }
            // Reached only when verification passed, so AreSerialNumbersValid is always true here.
            serialNumbersFromConfiguration.AreSerialNumbersValid = areSerialNumberValid;
            return serialNumbersFromConfiguration;
        }

        /// <summary>
        /// As an async void handler it returns to the event raiser at the first await, and the
        /// fetched details are discarded; the call is made for the reading and storing it does.
        /// </summary>
        private async void HandleConnectionStatusChanged(object sender, ConnectionStateEventArgs e)
        {
            if (e.ConnectionState == ConnectionState.Connected)
            {
                await GetHearingAidsSerialNumbersAsync();
            }
        }

        private async Task<HearingAidsDetails> GetSerialNumberFromConfigurationAsync()
        {
            var leftSerialNumber = await _configurationService.GetConfiguration(ConfigurationKeys.SerialNumberLeft);
            var rightSerialNumber = await _configurationService.GetConfiguration(ConfigurationKeys.SerialNumberRight);

            return new HearingAidsDetails
            {
                LeftSerialNumber = leftSerialNumber,
                RightSerialNumber = rightSerialNumber
            };
        }

        /// <summary>
        /// Each side the system does not have counts as verified; each side it has needs a
        /// non-null, non-empty serial number. The result is written back to configuration, so a
        /// false result is stored too and the next call recomputes it.
        /// </summary>
        public async Task<bool> VerifyHearingAidsSerialNumbers(string leftSerialNumber, string rightSerialNumber)
        {
            var isSerialNumberVerified = await _configurationService.GetConfiguration(ConfigurationKeys.IsHearingAidsSerialNumberValid);

            if (isSerialNumberVerified)
            {
                return true;
            }

            // Without a connected hearing system the numbers cannot be checked, so false is
            // returned and nothing is stored.
            if (_bleHearingSystemProvider.BleHearingSystem == null)
            {
                return false;
            }

            var isLeftSerialNumberVerified = !_bleHearingSystemProvider.BleHearingSystem.HasSide(Side.Left) || VerifySerialNumber(leftSerialNumber);
            var isRightSerialNumberVerified = !_bleHearingSystemProvider.BleHearingSystem.HasSide(Side.Right) || VerifySerialNumber(rightSerialNumber);

            isSerialNumberVerified = isLeftSerialNumberVerified && isRightSerialNumberVerified;

            await _configurationService.SetConfiguration(ConfigurationKeys.IsHearingAidsSerialNumberValid, isSerialNumberVerified);

            return isSerialNumberVerified;
        }

        /// <summary>
        /// With no hearing system it returns empty details with AreSerialNumbersValid false and
        /// writes nothing. For each present side, the device's serial number overwrites the stored
        /// one before verification.
        /// </summary>
        private async Task<HearingAidsDetails> ReadSerialNumberAndStoreInConfigurationAsync(IHearingSystem bleHearingSystem)
        {
            var hearingAidsSerialNumbers = new HearingAidsDetails();

            if (bleHearingSystem == null)
            {
                return hearingAidsSerialNumbers;
            }

            if (bleHearingSystem.HasSide(Side.Left))
            {
                var leftSerialNumber = bleHearingSystem.DiscoveryInformation().GetSerialNumber(Side.Left);
                await _configurationService.SetConfiguration(ConfigurationKeys.SerialNumberLeft, leftSerialNumber);
                hearingAidsSerialNumbers.LeftSerialNumber = leftSerialNumber;
            }

            if (bleHearingSystem.HasSide(Side.Right))
            {
                var rightSerialNumber = bleHearingSystem.DiscoveryInformation().GetSerialNumber(Side.Right);
                await _configurationService.SetConfiguration(ConfigurationKeys.SerialNumberRight, rightSerialNumber);
                hearingAidsSerialNumbers.RightSerialNumber = rightSerialNumber;
            }

            var isSerialNumberValid = await VerifyHearingAidsSerialNumbers(hearingAidsSerialNumbers.LeftSerialNumber, hearingAidsSerialNumbers.RightSerialNumber);

            hearingAidsSerialNumbers.AreSerialNumbersValid = isSerialNumberValid;
            return hearingAidsSerialNumbers;
        }

        private static bool VerifySerialNumber(string serialNumber)
        {
            return !string.IsNullOrEmpty(serialNumber);
        }
    }
}
