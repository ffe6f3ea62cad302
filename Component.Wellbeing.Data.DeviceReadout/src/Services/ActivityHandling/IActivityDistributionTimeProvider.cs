/*
 * Declares the time calculations behind activity distribution: the average gap per first packet,
 * the window in which a packet may have occurred, and the split of a period into missing and
 * recorded activity.
 */
using System;
using System.Collections.Generic;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services.ActivityHandling;

public interface IActivityDistributionTimeProvider
{
    TimeSpan GetAverageTimeGap(List<FitPacketPersistenceDto> packets, int numberOfAlreadyDistributedPackages, TimePeriod activityDistributionTimePeriod);

    FitPacketOccurrenceEstimation GetEstimatedPacketOccurence(FitPacketOccurenceParameters fitPacketOccurenceParameters);
    ActivityDistributionPeriods GetActivityDistributionPeriods(List<FitPacketPersistenceDto> recordedActivity, MissingActivity? missingActivity, TimePeriod activityDistributionPeriod);

}
