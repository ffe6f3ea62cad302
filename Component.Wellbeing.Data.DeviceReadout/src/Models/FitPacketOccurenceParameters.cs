/*
 * Bundles the immutable inputs to ActivityDistributionTimeProvider.GetEstimatedPacketOccurence.
 * The window start seeds the earliest estimate and the window end seeds the latest. The average
 * gap is multiplied by restart counts, and the readout properties supply the offset, packet count
 * and latest fit minute.
 */
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class FitPacketOccurenceParameters
{
    public DateTime AvailableTimeSpanStart { get; }
    public DateTime AvailableTimeSpanEnd { get; }
    public TimeSpan AverageTimeGap { get; }

    public FitPacketReadoutProperties FitPacketReadoutProperties { get; }

    public FitPacketOccurenceParameters(DateTime availableTimeSpanStart,
                                        DateTime availableTimeSpanEnd,
                                        TimeSpan averageTimeGap,
                                        FitPacketReadoutProperties fitPacketReadoutProperties)
    {
        AvailableTimeSpanStart = availableTimeSpanStart;
        AvailableTimeSpanEnd = availableTimeSpanEnd;
        FitPacketReadoutProperties = fitPacketReadoutProperties;
        AverageTimeGap = averageTimeGap;
    }
}
