/*
 * Holds an immutable start and end pair; ActivityDistributionTimeProvider measures such windows as
 * End minus Start.
 */
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class TimePeriod
{
    public DateTime Start { get; }

    public DateTime End { get; }

    public TimePeriod(DateTime start, DateTime end)
    {
        Start = start;
        End = end;
    }
}
