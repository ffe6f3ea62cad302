/*
 * Does the time arithmetic for spreading fit packet activity over a readout window, counting 15
 * minutes per package step. GetEstimatedPacketOccurence bounds when a packet may have occurred,
 * taking the latest time from the current fetch and the earliest from the previous fetch.
 * GetAverageTimeGap shares the window time not covered by operation-time growth among packets
 * numbered FitbitConstants.PacketNumberForFirstPacket. GetActivityDistributionPeriods splits a
 * window into a leading missing part and a trailing recorded part by wearing-time ratio. The class
 * keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services.ActivityHandling;

public class ActivityDistributionTimeProvider : IActivityDistributionTimeProvider
{
    /// <summary>
    /// Used as a minute count: operation-time differences and packet offsets are each multiplied by
    /// it to get minutes.
    /// </summary>
    private const int PacketsInPackage = 15;

    public FitPacketOccurrenceEstimation GetEstimatedPacketOccurence(FitPacketOccurenceParameters fitPacketOccurenceParameters)
    {
        var maxDateTime = GetFitPacketOccurrenceEstimationMax(fitPacketOccurenceParameters.FitPacketReadoutProperties.Offset,
                                                              fitPacketOccurenceParameters.AverageTimeGap,
                                                              fitPacketOccurenceParameters.FitPacketReadoutProperties.RestartsAfter,
                                                              fitPacketOccurenceParameters.AvailableTimeSpanEnd,
                                                              fitPacketOccurenceParameters.FitPacketReadoutProperties.LatestFitMinute);

        var minDateTime = GetFitPacketOccurrenceEstimationMin(fitPacketOccurenceParameters.FitPacketReadoutProperties.NumberOfPackets,
                                                              fitPacketOccurenceParameters.FitPacketReadoutProperties.Offset,
                                                              fitPacketOccurenceParameters.AverageTimeGap,
                                                              fitPacketOccurenceParameters.FitPacketReadoutProperties.RestartsBefore,
                                                              fitPacketOccurenceParameters.AvailableTimeSpanStart,
                                                              fitPacketOccurenceParameters.FitPacketReadoutProperties.LatestFitMinute);

        var possibleOccurrenceTimeSpan = maxDateTime - minDateTime;

        return new FitPacketOccurrenceEstimation(minDateTime, maxDateTime, possibleOccurrenceTimeSpan);
    }

    public TimeSpan GetAverageTimeGap(List<FitPacketPersistenceDto> packets, int numberOfAlreadyDistributedPackages, TimePeriod activityDistributionTimePeriod)
    {
        // An empty list, or one without any first packet, yields a zero gap, so the division below
        // never divides by zero.
        if (!packets.Any())
        {
            return TimeSpan.Zero;
        }

        var numFit1Packets = packets.Count(p => p.PacketNumber == FitbitConstants.PacketNumberForFirstPacket);
        if (numFit1Packets == 0)
        {
            return TimeSpan.Zero;
        }

        FitPacketPersistenceDto firstFitPacket = packets.First();

        var availableMinutes = (activityDistributionTimePeriod.End - activityDistributionTimePeriod.Start).TotalMinutes;

        var cStart = firstFitPacket.OperationTime;
        var cPreviousStart = firstFitPacket.PreviousOperationTime;

        // Operation-time growth times 15, less the packages already distributed, using the first
        // packet's values only. Example: operation times 100 and 96 with 10 distributed give 4 *
        // 15 - 10 = 50.
        var chargingTimeMinutes = (cStart - cPreviousStart) * PacketsInPackage - numberOfAlreadyDistributedPackages;

        // Example: a 1440-minute window, 50 from above and 2 first packets give (1440 - 50) / 2 =
        // 695 minutes. The result goes negative if that 50 exceeds the window.
        var averageMinuteGap = (availableMinutes - chargingTimeMinutes) / numFit1Packets;

        // Math.Round defaults to banker's rounding, so 694.5 becomes 694, not 695.
        return TimeSpan.FromMinutes(Math.Round(averageMinuteGap, 0));
    }

    public ActivityDistributionPeriods GetActivityDistributionPeriods(List<FitPacketPersistenceDto> recordedActivity, MissingActivity? missingActivity, TimePeriod activityDistributionPeriod)
    {
        // recorded packages count.
        // Does not necessarily have to correspond to the count of packages in the activityDistributionTimePeriod
        var recordedCount = recordedActivity.SelectMany(p => p.FitPacket.FitPackages).Count();
        // Null missing activity, or a null MissedActivity, counts as zero; every recorded fit
        // package adds one to the total wearing time.
        var missingWearingTime = missingActivity?.MissedActivity?.WearingTime ?? 0u;
        var recordedWearingtime = recordedCount + missingWearingTime;

        var start = activityDistributionPeriod.Start;
        var end = activityDistributionPeriod.End;

        // With no wearing time, both periods collapse to the instant at the window end, which also
        // avoids dividing by zero.
        if (recordedWearingtime == 0)
        {
            return new ActivityDistributionPeriods(new TimePeriod(end, end), new TimePeriod(end, end));
        }

        // Example: 30 missed out of 120 total is 0.25 of a 600-minute window, which is 150
        // minutes. Missing activity then gets start to start + 150 and recorded activity the last
        // 450 minutes; the boundary is floored to whole minutes.
        var missedWearingTimeRatio = (double) missingWearingTime / recordedWearingtime;

        var totalMissingActivityMinutes = (end - start).TotalMinutes * missedWearingTimeRatio;

        var newDistributionLimit = start.AddMinutes(Math.Floor(totalMissingActivityMinutes));

        return new ActivityDistributionPeriods(new TimePeriod(newDistributionLimit, end),
                                               new TimePeriod(start, newDistributionLimit));
    }

    /// <summary>
    /// Example: numberOfPackets 5, offset 1, no restarts and latestFitMinute 10 give previous fetch
    /// - 10 + (5 - 1 - 1) * 15 = previous fetch + 35 minutes. Each restart before adds one average
    /// gap.
    /// </summary>
    private DateTime GetFitPacketOccurrenceEstimationMin(int numberOfPackets,
                                                         int offset,
                                                         TimeSpan averageTimeGap,
                                                         int restartsBefore,
                                                         DateTime previousFetchTime,
                                                         uint latestFitMinute)
    {
        var currentMinDateTime = previousFetchTime.Subtract(TimeSpan.FromMinutes(latestFitMinute));
        currentMinDateTime = currentMinDateTime.AddMinutes((numberOfPackets - offset - 1) * PacketsInPackage);
        currentMinDateTime = currentMinDateTime.AddMinutes(averageTimeGap.TotalMinutes * restartsBefore);
        return currentMinDateTime;
    }

    /// <summary>
    /// Example: offset 1, restartsAfter 3, a 60-minute gap and latestFitMinute 10 give fetch - 10 -
    /// 15 - 2 * 60 = fetch - 145 minutes. The first restart after adds no gap.
    /// </summary>
    private DateTime GetFitPacketOccurrenceEstimationMax(int offset,
                                                         TimeSpan averageTimeGap,
                                                         int restartsAfter,
                                                         DateTime fetchTime,
                                                         uint latestFitMinute)
    {
        var currentMaxDateTime = fetchTime.Subtract(TimeSpan.FromMinutes(latestFitMinute));
        currentMaxDateTime = currentMaxDateTime.Subtract(TimeSpan.FromMinutes(offset * PacketsInPackage));
        return currentMaxDateTime.Subtract(TimeSpan.FromMinutes(averageTimeGap.TotalMinutes * Math.Max(restartsAfter - 1, 0)));
    }
}
