/*
 * Persists the per-side GUIDs of the selected Bluetooth and Acoustic hearing systems as strings
 * through the configuration service, with one key per side and technology. On read, those strings
 * become a side-to-Guid map again. Store methods write only the sides a system reports, Delete
 * methods clear both keys of one technology, and Get methods read both keys concurrently and skip
 * empty ones. The same instance also serves the narrower Bluetooth-only interface, whose members
 * forward to the Bluetooth methods here.
 */
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.Services
{
    using Acoustic = RENBEVIA.Foundation.Acoustic;
    using Bluetooth = RENBEVIA.Foundation.Bluetooth;

    public class HearingSystemPersistenceService : IHearingSystemPersistenceService, IBleHearingSystemPersistenceService
    {
        private readonly IConfigurationService _configurationService;

        private readonly ILogger<HearingSystemPersistenceService> _logger;

        public HearingSystemPersistenceService(IConfigurationService configurationService, ILogger<HearingSystemPersistenceService> logger)
        {
            _configurationService = configurationService;
            _logger = logger;
        }

        public Task DeleteBluetoothHearingSystem()
        {
            _logger.LogInformation("Deleting the Bluetooth HearingSystem Guids");

            // Both keys are deleted concurrently. The returned task completes when both finish and
            // faults if either delete fails.
            return Task.WhenAll(
                _configurationService.DeleteConfiguration<string>(ConfigurationKeys.LeftBluetoothGuid),
                _configurationService.DeleteConfiguration<string>(ConfigurationKeys.RightBluetoothGuid));
        }

        public Task DeleteAcousticHearingSystem()
        {
            _logger.LogInformation("Deleting the Acoustic HearingSystem Guids");

            return Task.WhenAll(
                _configurationService.DeleteConfiguration<string>(ConfigurationKeys.LeftAcousticGuid),
                _configurationService.DeleteConfiguration<string>(ConfigurationKeys.RightAcousticGuid));
        }

        /// <summary>
        /// Reads both Bluetooth keys at once and parses each non-empty string. Example: if Left
        /// holds a GUID string and Right is empty or null, the map has one entry, Left. Guid.Parse
        /// throws FormatException on a stored string that is not a GUID, so one bad value makes the
        /// whole call fail.
        /// </summary>
        public async Task<Dictionary<Side, Guid>> GetStoredBluetoothIds()
        {
            _logger.LogInformation("Getting the saved Bluetooth HearingSystem Guids");

            var leftGuidTask = _configurationService.GetConfiguration<string>(ConfigurationKeys.LeftBluetoothGuid);
            var rightGuidTask = _configurationService.GetConfiguration<string>(ConfigurationKeys.RightBluetoothGuid);
            await Task.WhenAll(leftGuidTask, rightGuidTask);
            // Awaiting the already completed tasks here only reads their results; nothing is
            // fetched again.
            _logger.LogInformation("Collected BLE GUIDs. Left: {LeftGuid}, Right: {RightGuid}", await leftGuidTask, await rightGuidTask);

            var leftGuidString = await leftGuidTask;
            var rightGuidString = await rightGuidTask;

            var result = new Dictionary<Side, Guid>();

            if (!string.IsNullOrEmpty(leftGuidString))
            {
                result.Add(Side.Left, Guid.Parse(leftGuidString));
            }

            if (!string.IsNullOrEmpty(rightGuidString))
            {
                result.Add(Side.Right, Guid.Parse(rightGuidString));
            }

            _logger.LogInformation("Number of GUIDs retrieved: {GuidCount}", result.Count);
            return result;
        }

        /// <summary>
        /// Same flow as the Bluetooth read, against the two Acoustic keys. An empty map means
        /// nothing was stored for either side.
        /// </summary>
        public async Task<Dictionary<Side, Guid>> GetStoredAcousticIds()
        {
            _logger.LogInformation("Getting the saved Acoustic HearingSystem Guids");

            var leftArcGuidTask = _configurationService.GetConfiguration<string>(ConfigurationKeys.LeftAcousticGuid);
            var rightArcGuidTask = _configurationService.GetConfiguration<string>(ConfigurationKeys.RightAcousticGuid);
            await Task.WhenAll(leftArcGuidTask, rightArcGuidTask);

            var leftArcGuidString = await leftArcGuidTask;
            var rightArcGuidString = await rightArcGuidTask;
            _logger.LogInformation("Collected BLE GUIDs. Left: {LeftGuid}, Right: {RightGuid}", leftArcGuidString, rightArcGuidString);

            var result = new Dictionary<Side, Guid>();

            if (!string.IsNullOrEmpty(leftArcGuidString))
            {
                result.Add(Side.Left, Guid.Parse(leftArcGuidString));
            }

            if (!string.IsNullOrEmpty(rightArcGuidString))
            {
                result.Add(Side.Right, Guid.Parse(rightArcGuidString));
            }

            _logger.LogInformation("Number of GUIDs retrieved: {GuidCount}", result.Count);

            return result;
        }

        /// <summary>
        /// Writes only the sides the system has. For a Left-only system, the Right key keeps
        /// whatever was stored before until a delete clears it. The GUIDs come from the system's
        /// device information and are turned into strings with Guid.ToString.
        /// </summary>
        public Task StoreAcousticHearingSystem(Acoustic.Abstractions.IHearingSystem hearingSystem)
        {
            _logger.LogInformation("Saving the saved Acoustic HearingSystem for {HearingSystem}", hearingSystem);

            var tasks = new List<Task>();

            if (hearingSystem.HasSide(Side.Left))
            {
                var leftGuid = hearingSystem.DeviceInformation().GetGuid(Side.Left).ToString();
                tasks.Add(_configurationService.SetConfiguration(ConfigurationKeys.LeftAcousticGuid, leftGuid));
            }

            if (hearingSystem.HasSide(Side.Right))
            {
                var rightGuid = hearingSystem.DeviceInformation().GetGuid(Side.Right).ToString();
                tasks.Add(_configurationService.SetConfiguration(ConfigurationKeys.RightAcousticGuid, rightGuid));
            }

            return Task.WhenAll(tasks);
        }

        /// <summary>
        /// Same per-side writes as the Acoustic store, but the GUIDs come from the Bluetooth
        /// system's discovery information.
        /// </summary>
        public Task StoreBluetoothHearingSystem(Bluetooth.Abstractions.IHearingSystem hearingSystem)
        {
            _logger.LogInformation("Saving the saved Bluetooth HearingSystem for {HearingSystem}", hearingSystem);

            var tasks = new List<Task>();

            if (hearingSystem.HasSide(Side.Left))
            {
                var leftGuid = hearingSystem.DiscoveryInformation().GetGuid(Side.Left).ToString();
                tasks.Add(_configurationService.SetConfiguration(ConfigurationKeys.LeftBluetoothGuid, leftGuid));
            }

            if (hearingSystem.HasSide(Side.Right))
            {
                var rightGuid = hearingSystem.DiscoveryInformation().GetGuid(Side.Right).ToString();
                tasks.Add(_configurationService.SetConfiguration(ConfigurationKeys.RightBluetoothGuid, rightGuid));
            }

            return Task.WhenAll(tasks);
        }

        /// <summary>
        /// Stores the caller's string without parsing it, and any side other than Left goes to the
        /// Right key. A value that is not a GUID only surfaces later, when GetStoredBluetoothIds
        /// parses it.
        /// </summary>
        public Task StoreBluetoothHearingSystem(Side side, string guid)
        {
            _logger.LogInformation("Saving the saved Bluetooth HearingSystem from foundation data. {Side} = {Id}", side, guid);

            var configurationKey = side == Side.Left ? ConfigurationKeys.LeftBluetoothGuid : ConfigurationKeys.RightBluetoothGuid;
            return _configurationService.SetConfiguration(configurationKey, guid);
        }

        /// <summary>
        /// These explicit interface members forward to the Bluetooth methods, so both interfaces
        /// share the same keys and behaviour.
        /// </summary>
        Task IBleHearingSystemPersistenceService.DeleteHearingSystem()
        {
            return DeleteBluetoothHearingSystem();
        }

        Task<Dictionary<Side, Guid>> IBleHearingSystemPersistenceService.GetStoredIds()
        {
            return GetStoredBluetoothIds();
        }

        Task IBleHearingSystemPersistenceService.StoreHearingSystem(Bluetooth.Abstractions.IHearingSystem hearingSystem)
        {
            return StoreBluetoothHearingSystem(hearingSystem);
        }
    }
}
