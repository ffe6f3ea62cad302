/*
 * Saves a readout's fit packets as FitbitPackage records and keeps long-term activity bookkeeping
 * in step. SaveFitPackets first asks the data-logging changes handler whether a long-term reset
 * occurred. It passes the packets and that result to the activity distribution handler, then
 * stamps each resulting package with the readout side's firmware version, the serial number and
 * the app version, and saves them all. Afterwards it either resets the long-term handling configs
 * or aggregates the saved packages from the stored PreviousEstimationDate and upserts the
 * caught-up activity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Services;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Services.ActivityHandling;
using Component.Wellbeing.Data.DeviceReadout.Utils;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Persistence;

using ConfigurationKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

public class FitPacketPersistence : IFitPacketPersistence
{
    private readonly IFitbitPackageRepository _fitbitPackageRepository;
    private readonly IConfigurationService _configurationService;
    private readonly IDataLoggingChangesHandler _dataLoggingChangesHandler;
    private readonly ILogger<FitPacketPersistence> _logger;
    private readonly IBleHearingSystemProvider _hearingSystemProvider;
    private readonly IApplicationVersionService _applicationVersionService;
    private readonly IActivityDistributionHandler _activityDistributionHandler;
    private readonly ActivityDistributionAggregationHelper _activityDistributionAggregationHelper;

    [ExcludeFromCodeCoverage]
    public FitPacketPersistence(IFitbitPackageRepository fitbitPackageRepository,
                                IConfigurationService configurationService,
                                IDataLoggingChangesHandler dataLoggingChangesHandler,
                                ILogger<FitPacketPersistence> logger,
                                IBleHearingSystemProvider bleHearingSystemProvider,
                                IApplicationVersionService applicationVersionService,
                                IActivityDistributionHandler activityDistributionHandler,
                                ActivityDistributionAggregationHelper activityDistributionAggregationHelper)
    {
        _fitbitPackageRepository = fitbitPackageRepository;
        _configurationService = configurationService;
        _dataLoggingChangesHandler = dataLoggingChangesHandler;
        _hearingSystemProvider = bleHearingSystemProvider;
        _applicationVersionService = applicationVersionService;
        _activityDistributionHandler = activityDistributionHandler;
        _logger = logger;
        _activityDistributionAggregationHelper = activityDistributionAggregationHelper;
    }

    public async Task<bool> SaveFitPackets(IEnumerable<FitPacketPersistenceDto> fitPacketPersistenceDtos, ReadoutMetaData readoutMetaData)
    {
        // The input is materialized once, so the distribution handler receives a List and the
        // caller's sequence is not enumerated again.
        var packets = fitPacketPersistenceDtos.ToList();
        var serializationStatus = true;

        // An exception from any step is logged and turned into a false result instead of
        // propagating to the caller.
        try
        {
            var longTermHandlingResult = await _dataLoggingChangesHandler.CheckForLongTermActivityReset();

            var packetsToSave = await _activityDistributionHandler.GetDistributedActivity(packets, longTermHandlingResult, readoutMetaData);

            packetsToSave = await AddMetaInfoToPackets(packetsToSave);

            // Packages are saved before the long-term configs are reset or updated, so a failure
            // in that later step leaves the packages stored while the method still reports false;
            // this method does not undo the save.
            await _fitbitPackageRepository.SaveAll(packetsToSave);

            if (longTermHandlingResult.ShouldResetLongTermHandlingConfigs)
            {
                await _dataLoggingChangesHandler.ResetLongTermHandlingConfigs(longTermHandlingResult);
            }
            else
            {
                // The aggregation baseline is PreviousEstimationDate as read from configuration at
                // this moment, not the PreviousEstimationDate carried in longTermHandlingResult.
                var signalProcessingStartTime = await _configurationService.GetConfiguration<DateTime>(ConfigurationKeys.PreviousEstimationDate);

                var paketsToSaveActivityInfo = _activityDistributionAggregationHelper.GetAggregatedActivityInfo(packetsToSave, signalProcessingStartTime);

                await _dataLoggingChangesHandler.UpsertCatchedUpLongTermActivity(paketsToSaveActivityInfo);
            }
        }
        catch (Exception e)
        {
            serializationStatus = false;
            _logger.LogError(e, "Failed to save fitbit packets");
        }

        return serializationStatus;
    }

    /// <summary>
    /// Queries the device once for the readout side, its firmware version and its serial number,
    /// then writes these and the app version into every package, mutating and returning the same
    /// list. A failing device query throws before SaveAll runs, so nothing is saved and
    /// SaveFitPackets returns false.
    /// </summary>
    private async Task<List<FitbitPackage>> AddMetaInfoToPackets(List<FitbitPackage> packetsToSave)
    {
        var readOutSide = await _hearingSystemProvider.BleHearingSystem.Wellbeing().GetReadoutSide();
        var firmwareVersionOfDevice = await _hearingSystemProvider.BleHearingSystem.FirmwareVersion().GetAsync(readOutSide);
        var hearingAidSerialNumber = _hearingSystemProvider.BleHearingSystem.DiscoveryInformation().GetSerialNumber(readOutSide);
        var appVersion = _applicationVersionService.CurrentVersion.ToString();

        foreach (var fitbitPackage in packetsToSave)
        {
            fitbitPackage.HearingAidFirmwareVersion = firmwareVersionOfDevice.ToString();
            fitbitPackage.HearingAidSerialNumber = hearingAidSerialNumber;
            fitbitPackage.AppVersion = appVersion;
        }

        return packetsToSave;
    }
}
