/*
 * Holds the immutable result of ActivityDistributionTimeProvider.GetEstimatedPacketOccurence: the
 * earliest and latest times a fit packet may have occurred, plus their span, computed there as max
 * minus min.
 */
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class FitPacketOccurrenceEstimation
{
    public DateTime MinDateTime { get; }

    public DateTime MaxDateTime { get; }

    public TimeSpan PossibleOccurrenceTimeSpan { get; }

    public FitPacketOccurrenceEstimation(DateTime minDateTime,
                                         DateTime maxDateTime,
                                         TimeSpan possibleOccurenceTimeSpan)
    {
        MinDateTime = minDateTime;
        MaxDateTime = maxDateTime;
        PossibleOccurrenceTimeSpan = possibleOccurenceTimeSpan;
    }
}
