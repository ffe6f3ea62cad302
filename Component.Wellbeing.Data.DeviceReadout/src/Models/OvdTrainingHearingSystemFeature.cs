/*
 * Refreshes a feature status from the hearing aid's own voice detection training result. Refresh
 * takes the hearing system from the provider, checks that the readout side is connected, and
 * checks that the side supports own voice detection. It then reads whether training succeeded,
 * stores Valid or Invalid under OVPFeatureStatus, and sets Status, which notifies subscribers. An
 * unreachable device, or an exception inside the try block, sets Status to Unknown. Unsupported
 * firmware returns early and leaves Status and the configuration untouched.
 */
using System;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Contracts;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

using ConfigurationKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

public class OvdTrainingHearingSystemFeature : BaseHearingSystemFeature
{
    private readonly ILogger<OvdTrainingHearingSystemFeature> _logger;
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly IConfigurationService _configurationService;

    public OvdTrainingHearingSystemFeature(IBleHearingSystemProvider bleHearingSystemProvider,
                                           ILogger<OvdTrainingHearingSystemFeature> logger,
                                           IConfigurationService configurationService)
    {
        _logger = logger;
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _configurationService = configurationService;
    }

    public override async Task Refresh()
    {
        var bleHearingSystem = _bleHearingSystemProvider.BleHearingSystem;
        // The null check comes first, so IsHearingAidConnected never receives null; a disconnected
        // readout side is handled the same way as a missing system.
        if (bleHearingSystem == null || !await IsHearingAidConnected(bleHearingSystem))
        {
            _logger.LogWarning("Could not read FeatureState as hearing system is not reachable.");
            Status = FeatureStatus.Unknown;
            return;
        }

        try
        {
            var readoutSide = await GetReadoutSide(bleHearingSystem);
            // Returning early skips both the configuration write and the Status assignment, so the
            // previous status stays and no StatusChanged is raised.
            if (!await bleHearingSystem.Wellbeing().IsOwnVoiceDetectionSupportedAsync(readoutSide))
            {
                return; // Because of old firmware ovd is not running. Thus we should not write the flag as readout is failed
            }

            var success = await bleHearingSystem.Wellbeing().GetOwnVoiceDetectionTrainingSuccessfulAsync(readoutSide, System.Threading.CancellationToken.None);

            var featureStatus = success ? FeatureStatus.Valid : FeatureStatus.Invalid;
            // The configuration is written before Status is set, so the stored value is already in
            // place when subscribers are notified; if the write throws, Status becomes Unknown
            // instead.
            await _configurationService.SetConfiguration(ConfigurationKeys.OVPFeatureStatus,
                                                         featureStatus);
            Status = featureStatus;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while reading the OwnVoiceDetectionTrainingSuccessful value");
            Status = FeatureStatus.Unknown;
        }
    }

    private static async Task<bool> IsHearingAidConnected(IHearingSystem bleHearingSystem)
    {
        var readoutSide = await GetReadoutSide(bleHearingSystem);

        return bleHearingSystem.DeviceState().GetConnectionStatus(readoutSide) == ConnectionStatus.Connected;
    }

    /// <summary>
    /// Each call asks the device for the readout side again, so one Refresh queries it twice: once
    /// in the connection check and once before reading.
    /// </summary>
    private static async Task<Side> GetReadoutSide(IHearingSystem bleHearingSystem)
    {
        return await bleHearingSystem.Wellbeing().GetReadoutSide();
    }
}
