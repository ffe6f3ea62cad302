/*
 * Holds an immutable estimate with an earliest and latest DateTime and a TimeSpan for a fit
 * packet's possible occurrence. All three values are stored exactly as passed in, with nothing
 * derived.
 */
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class FitPacketOccuranceEstimation
{
    public DateTime MinDateTime { get; }

    public DateTime MaxDateTime { get; }

    public TimeSpan PossibleOccurenceTimeSpan { get; }

    public FitPacketOccuranceEstimation(DateTime minDateTime,
                                        DateTime maxDateTime,
                                        TimeSpan possibleOccurenceTimeSpan)
    {
        MinDateTime = minDateTime;
        MaxDateTime = maxDateTime;
        PossibleOccurenceTimeSpan = possibleOccurenceTimeSpan;
    }
}
