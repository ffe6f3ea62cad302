using System;

namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// The amount of one activity in one period.
/// </summary>
public class ActivityRecord
{
    public DateTime PeriodStart { get; set; }
    public DateTime PeriodEnd { get; set; }
    public TimeSpan Duration { get; set; }
    public uint StepCount { get; set; }
    public bool IsEstimated { get; set; }

    /// <summary>
    /// Social activity score; null when there is too little data.
    /// </summary>
    public int? LevelRaw { get; set; }

    /// <summary>
    /// Social activity level 0 to 4 mapped from LevelRaw.
    /// </summary>
    public int Level { get; set; }
}
