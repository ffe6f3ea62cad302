/*
 * Saves readout results into configuration settings and the packet persistence layer. Each public
 * Store method throws ArgumentNullException synchronously, before any awaiting, then hands off to
 * a private async method. The stored fetch time, operation timer and serial number are what
 * FitDataService reads back as the previous values. ResetReadoutMetrics deletes the timing and
 * activity settings before an initial readout.
 */
using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Utils;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;
using Component.Wellbeing.Data.DeviceReadout.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Services;

public class FitDataStoreService : IFitDataStoreService
{
    private readonly IFitPacketPersistence _fitPacketPersistence;
    private readonly IConfigurationService _configurationService;
    /// <summary>
    /// Same cap that FitDataService uses; timer steps above it are counted as missed hours.
    /// </summary>
    private const int FitPacketRingBufferSize = 96;
    /// <summary>
    /// 60 / 15 is integer division giving 4, then stored as 4.0, so the later division is
    /// floating-point.
    /// </summary>
    private const double FitPacketsPerHour = 60 / 15;

    public FitDataStoreService(IFitPacketPersistence fitPacketPersistence,
        IConfigurationService configurationService,
        ILogger<FitDataStoreService> logger)
    {
        _fitPacketPersistence = fitPacketPersistence;
        _configurationService = configurationService;
    }

    /// <summary>
    /// The argument check runs when the method is called, not when the task is awaited.
    /// </summary>
    public Task StoreReadoutMetaData(ReadoutMetaData readoutMetaData)
    {
        if (readoutMetaData == null)
            throw new ArgumentNullException(nameof(readoutMetaData));

        return StoreReadoutMetaDataInternal(readoutMetaData);
    }

    public Task StoreLongTermActivity(DataLoggingWellbeingDto longTermData)
    {
        if (longTermData == null)
            throw new ArgumentNullException(nameof(longTermData));

        return StoreLongTermActivityInternal(longTermData);
    }

    public Task StoreFitPackets(IList<FitPacketDto> fitPackets, ReadoutMetaData readoutMetaData)
    {
        if (fitPackets == null)
            throw new ArgumentNullException(nameof(fitPackets));
        if (readoutMetaData == null)
            throw new ArgumentNullException(nameof(readoutMetaData));

        return StoreFitPacketsInternal(fitPackets, readoutMetaData);
    }

    public Task StoreMissingOperationTime(ReadoutMetaData readoutMetaData)
    {
        if (readoutMetaData == null)
            throw new ArgumentNullException(nameof(readoutMetaData));

        return StoreMissingOperationTimeInternal(readoutMetaData);
    }

    private async Task StoreLongTermActivityInternal(DataLoggingWellbeingDto longTermData)
    {
        var longTermActivity = longTermData.ToLongTermActivity();
        await _configurationService.SetConfiguration(Component.Wellbeing.Contracts.ConfigurationKeys.TotalLongTermActivity, longTermActivity);
    }

    private async Task StoreReadoutMetaDataInternal(ReadoutMetaData readoutMetaData)
    {
        await _configurationService.SetConfiguration(ConfigurationKeys.LatestFitPacketReceived,
            readoutMetaData.CurrentFetchTimeStart);
        await _configurationService.SetConfiguration(ConfigurationKeys.LatestFitPacketOperationTime,
            readoutMetaData.CurrentOperationTime);

        // The serial is written only when it differs from the previous one.
        if (readoutMetaData.PreviousSerialNumber != readoutMetaData.CurrentSerialNumber)
        {
            await _configurationService.SetConfiguration(ConfigurationKeys.LatestSerialNumber,
                readoutMetaData.CurrentSerialNumber);
        }
    }

    private async Task StoreFitPacketsInternal(IList<FitPacketDto> fitPackets, ReadoutMetaData readoutMetaData)
    {
        // Select is lazy, so new Guids are created each time SaveFitPackets enumerates the
        // sequence. Index 0 gets the current timer and each later packet one less. Example:
        // current 130 with three packets gives 130, 129, 128.
        var fitPacketPersistences = fitPackets.Select((packet, index) =>
        {
            return new FitPacketPersistenceDto
            {
                Guid = Guid.NewGuid().ToString(),
                FitPacket = packet,
                OperationTime = readoutMetaData.CurrentOperationTime - index,
                PreviousOperationTime = readoutMetaData.PreviousOperationTime,
                FetchTime = readoutMetaData.CurrentFetchTimeStart,
                PreviousFetchTime = readoutMetaData.PreviousFetchTimeStart,
                LatestFitMinute = readoutMetaData.LatestFitMinute
            };
        });
        await _fitPacketPersistence.SaveFitPackets(fitPacketPersistences, readoutMetaData);
    }

    private async Task StoreMissingOperationTimeInternal(ReadoutMetaData readoutMetaData)
    {
        // Example: previous 100 and current 300 give a difference of 200; 200 - 96 = 104 steps,
        // and 104 / 4 = 26 hours are added to the stored total.
        var otcDifference = readoutMetaData.CurrentOperationTime - readoutMetaData.PreviousOperationTime;
        if (otcDifference > FitPacketRingBufferSize)
        {
            var missingHours = await _configurationService.GetConfiguration<double>(ConfigurationKeys.MissedOperationTimeHours);
            // The result can be fractional, e.g. 106 extra steps give 26.5 hours.
            var additionalMissingHours = (otcDifference - FitPacketRingBufferSize) / FitPacketsPerHour;
            var newTotalMissingHours = missingHours + additionalMissingHours;

            await _configurationService.SetConfiguration(ConfigurationKeys.MissedOperationTimeHours, newTotalMissingHours);
        }
    }

    /// <summary>
    /// LatestSerialNumber is not deleted, so hearing-aid change detection still has the last serial
    /// after a reset.
    /// </summary>
    public async Task ResetReadoutMetrics()
    {
        await _configurationService.DeleteConfiguration<int>(ConfigurationKeys.LatestFitPacketOperationTime);
        await _configurationService.DeleteConfiguration<DateTime>(ConfigurationKeys.LatestFitPacketReceived);
        await _configurationService.DeleteConfiguration<DateTime>(ConfigurationKeys.LatestDataLoggingReset);
        await _configurationService.DeleteConfiguration<LongTermActivity>(ConfigurationKeys.TotalLongTermActivity);
        await _configurationService.DeleteConfiguration<double>(ConfigurationKeys.MissedOperationTimeHours);
        await _configurationService.DeleteConfiguration<MissingActivity>(Component.Wellbeing.Contracts.ConfigurationKeys.MissingLongTermActivity);
        await _configurationService.DeleteConfiguration<DateTime>(Component.Wellbeing.Contracts.ConfigurationKeys.PreviousEstimationDate);
        await _configurationService.DeleteConfiguration<LongTermActivity>(Component.Wellbeing.Contracts.ConfigurationKeys.CatchedUpLongTermActivity);
    }
}
