using Component.Contracts;
using System.Globalization;

namespace Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

/// <summary>
/// Formats wear time. Overview and goal show hours and minutes, and history shows rounded-up whole
/// hours.
/// </summary>
public class HearingActivitySumDisplayViewModel : TimeActivitySumDisplayViewModel
{
    public HearingActivitySumDisplayViewModel(IUiThreadService uiThreadService, ILocalizationService localizationService)
        : base(uiThreadService, localizationService)
    {
    }

    public override string ActivityAsString
    {
        get => FormatActivityAsString();
    }

    public override void UpdateForGoal(TimeSpan activity)
    {
        UpdateInternal(activity);
    }

    /// <summary>
    /// TotalHours is overwritten with the ceiling value, for example 2h 15m gives "3" instead of
    /// the rounded "2".
    /// </summary>
    public override void UpdateForHistory(TimeSpan activity)
    {
        UpdateTimeComponentInternal(activity);

        // Show total hours only
        ShouldShowTotalHours = true;
        ShouldShowTotalMinutes = false;
        ShouldShowHoursAndMinutes = false;
        TotalHours = _formatedHours;
        OnPropertyChanged(nameof(ActivityAsString));
    }

    public override void UpdateForOverview(TimeSpan activity)
    {
        UpdateInternal(activity);
    }

    private void UpdateInternal(TimeSpan activity)
    {
        UpdateTimeComponentInternal(activity);

        // Show hours and minutes
        ShouldShowTotalHours = false;
        ShouldShowTotalMinutes = false;
        ShouldShowHoursAndMinutes = true;
        OnPropertyChanged(nameof(ActivityAsString));
    }

    /// <summary>
    /// Every text field is refreshed on each call, whichever display mode follows, so the mode
    /// flags can change later without stale texts.
    /// </summary>
    private void UpdateTimeComponentInternal(TimeSpan activity)
    {
        var localizedHoursAbbreviation = LocalizationService.GetLocalizedString("Wellbeing_TimeFormatShort_Hours");
        var localizedMinutesAbbreviation = LocalizationService.GetLocalizedString("Wellbeing_TimeFormatShort_Minutes");

        HoursAbbreviation = localizedHoursAbbreviation;
        MinutesAbbreviation = localizedMinutesAbbreviation;
        // Truncates toward zero, so 90.9 minutes becomes "90".
        TotalMinutes = ((int)activity.TotalMinutes).ToString(CultureInfo.InvariantCulture);
        // Midpoint rounds away from zero, so 2h 30m gives "3" and 2h 29m gives "2".
        TotalHours = Math.Round(activity.TotalHours, 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture);
        // Hours is the hour component of the span only, so 26h 5m gives "2" here. TotalHours keeps
        // the full count.
        Hours = activity.Hours.ToString(CultureInfo.InvariantCulture);
        // Two digits always, so 5 minutes shows as "05".
        Minutes = activity.Minutes.ToString("D2", CultureInfo.InvariantCulture);

        FormatHoursForHistoryLongPeriod(activity);

        // For default display
        OnPropertyChanged(nameof(ActivityAsString));
    }

    /*
     * Show hours abbreviation after TotalHours string if ShouldShowTotalHours is set
     * Do not show minutes abbreviation if ShouldShowTotalHours is set
     * Example, ShouldShowTotalHours = true  { 5 h } {  }
     * 
     * Otherwise show hours abbreviation after Hours string and minutes abbreviation after Minutes string if ShouldShowTotalHours is not set
     * Exmaple, ShouldShowTotalHours = false { 5 h } { 45 m }
     */
    private string FormatActivityAsString()
    {
        return ShouldShowTotalHours ? (TotalHours + " " + HoursAbbreviation) : $"{Hours} {HoursAbbreviation} {Minutes} {MinutesAbbreviation}";
    }
}
