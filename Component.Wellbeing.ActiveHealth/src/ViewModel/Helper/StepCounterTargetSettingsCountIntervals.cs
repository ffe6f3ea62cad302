namespace Component.Wellbeing.ActiveHealth.ViewModel.Helper;

/// <summary>
/// Countervalues for step counter TargetSettingsPopup
/// </summary>
public class StepCounterTargetSettingsCountIntervals : List<TargetSettingsList>
{
    private const int MaximumStepsGoal = 25000;

    /// <summary>
    /// The minimum for a steps goal.
    /// </summary>
    public static readonly int MinimumStepsGoal = 1000;

    private const int StepsGoalIncrement = 1000;

    /// <summary>
    /// Creates a step counter TargetSettingsPopup
    /// </summary>
    /// <param name="localizationService">The localization service.</param>
    public StepCounterTargetSettingsCountIntervals(ILocalizationService localizationService) =>
        CreateIntervals(localizationService);

    private void CreateIntervals(ILocalizationService localizationService)
    {
        var stepsList = new TargetSettingsList();

        // The upper bound is inclusive, so there are 25 entries: 1000, 2000, ..., 25000.
        for (var i = MinimumStepsGoal; i <= MaximumStepsGoal; i += StepsGoalIncrement)
        {
            stepsList.Add(i.ToString(CultureInfo.InvariantCulture));
        }

        // The unit is set after the values are filled; the list is a single column.
        stepsList.Unit =
            localizationService.GetLocalizedString("Wellbeing_Steps_TargetPicker_Unit", Array.Empty<string>());

        Add(stepsList);
    }
}
