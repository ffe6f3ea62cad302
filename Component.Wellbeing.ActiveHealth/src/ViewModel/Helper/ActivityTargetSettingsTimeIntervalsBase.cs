namespace Component.Wellbeing.ActiveHealth.ViewModel.Helper;

/// <summary>
///Base class for target settings time intervals for various activities
/// </summary>
public abstract class ActivityTargetSettingsTimeIntervalsBase : List<TargetSettingsList>
{
    private readonly string _localizedHoursAbbrevation;
    private readonly string _localizedMinutesAbbrevation;

    /// <summary>
    /// Create the interval list for <see cref="TargetSettingsList"/>.
    /// </summary>
    protected abstract void CreateIntervals();

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivityTargetSettingsTimeIntervalsBase"/> class.
    /// </summary>
    /// <param name="localizationService">The localization service.</param>
    protected ActivityTargetSettingsTimeIntervalsBase(ILocalizationService localizationService)
    {
        // With a null service both unit strings stay null; hour and minute entries then share one
        // column, because the lookup by Unit matches null against null.
        if (localizationService != null)
        {
            _localizedHoursAbbrevation = localizationService.GetLocalizedString(
                "Wellbeing_TimeFormatShort_Hours", Array.Empty<string>());
            _localizedMinutesAbbrevation = localizationService.GetLocalizedString(
                "Wellbeing_TimeFormatShort_Minutes", Array.Empty<string>());
        }
    }

    /// <summary>
    /// Adds an hour interval to the target settings.
    /// </summary>
    /// <param name="interval">The interval to add.</param>
    protected void AddHourInterval(int interval)
    {
        // Hours always go first: the column is created at index 0 on first use, so the picker
        // reads hours, then minutes.
        var col = this.FirstOrDefault(col => col.Unit == _localizedHoursAbbrevation);
        if (col == null)
        {
            col = new TargetSettingsList(_localizedHoursAbbrevation);
            Insert(0, col);
        }

        // Values are stored as invariant-culture strings, so "15" never gets locale-specific
        // digits or separators.
        col.Add(interval.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Adds a minute interval to the target settings.
    /// </summary>
    /// <param name="interval">The interval to add.</param>
    protected void AddMinuteInterval(int interval)
    {
        // Minutes are appended at the end, after any hour column.
        var col = this.FirstOrDefault(col => col.Unit == _localizedMinutesAbbrevation);
        if (col == null)
        {
            col = new TargetSettingsList(_localizedMinutesAbbrevation);
            Add(col);
        }

        col.Add(interval.ToString(CultureInfo.InvariantCulture));
    }
}
