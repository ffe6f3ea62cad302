namespace Component.Wellbeing.ActiveHealth.ViewModel.Helper;

/// <inheritdoc/>
public class HearingActivityTargetSettingsTimeIntervals : ActivityTargetSettingsTimeIntervalsBase
{
    private const int MaxActivityHoursGoal = 24;
    private const int MaxActivityMinuteGoal = 60;
    private const int MinActivityMinuteGoal = 0;
    private const int MinActivityHoursGoal = 0;

    /// <summary>
    /// The increment period in minutes for hearing activity targets.
    /// </summary>
    public static readonly int IncrementPeriodInMinutes = 15;

    /// <summary>
    /// The localization service.
    /// </summary>
    /// <param name="localizationService"></param>
    public HearingActivityTargetSettingsTimeIntervals(ILocalizationService localizationService) : base(
        localizationService) =>
        CreateIntervals();

    /// <summary>
    /// Create the interval list for picker
    /// </summary>
    protected override void CreateIntervals()
    {
        // Hours run from 0 to 23; 24 is excluded, so the largest goal is 23 h 45 min.
        for (var i = MinActivityHoursGoal; i < MaxActivityHoursGoal; i++)
        {
            AddHourInterval(i);
        }

        // Minutes step by 15 and exclude 60, giving 0, 15, 30 and 45.
        for (var i = MinActivityMinuteGoal; i < MaxActivityMinuteGoal; i += IncrementPeriodInMinutes)
        {
            AddMinuteInterval(i);
        }
    }
}
