namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// The single day a current value covers: today (under any of its names) or the day before.
/// </summary>
public enum ActualPeriod
{
    Today,
    DayBeforeYesterday,
    Daily = Today,
    Day = Today,
    LastFitnessDataReadout = Today
}
