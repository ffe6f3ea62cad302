namespace Component.Wellbeing.ActiveHealth.ViewModel.Helper;

/// <inheritdoc/>
public class PhysicalActivityTargetSettingsTimeIntervals : ActivityTargetSettingsTimeIntervalsBase
{
    private const int MaxActivityMinuteGoal = 180;
    private const int MinActivityMinuteGoal = 0;

    /// <summary>
    /// The increment period in minutes for physical activity targets.
    /// </summary>
    public static readonly int IncrementPeriodInMinutes = 10;

    /// <summary>
    /// The localization service.
    /// </summary>
    /// <param name="localizationService"></param>
    public PhysicalActivityTargetSettingsTimeIntervals(ILocalizationService localizationService) : base(
        localizationService) =>
        CreateIntervals();

    /// <summary>
    /// Create the interval list for picker
    /// </summary>
    protected override void CreateIntervals()
    {
        // The upper bound is inclusive, so the picker shows 0, 10, ..., 180 minutes, which is 19
        // entries.
        for (var i = MinActivityMinuteGoal; i <= MaxActivityMinuteGoal; i += IncrementPeriodInMinutes)
        {
            AddMinuteInterval(i);
        }
    }
}
