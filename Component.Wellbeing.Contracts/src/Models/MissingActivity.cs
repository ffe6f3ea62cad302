using System;

namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// Activity the hearing aid counted but whose packets were lost, and the period to spread it over.
/// </summary>
public class MissingActivity
{
    public LongTermActivity MissedActivity { get; set; } = new();
    public uint LastKnownStepCount { get; set; }
    public int LastKnownOperationTimeCounter { get; set; }
    public DateTime MissedPeriodStart { get; set; }
    public DateTime MissedPeriodEnd { get; set; }
}
