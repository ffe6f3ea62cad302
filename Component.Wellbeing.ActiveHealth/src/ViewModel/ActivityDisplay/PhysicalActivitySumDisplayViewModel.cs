/*
 * Formats physical activity durations for display. Each update first fills the shared time fields
 * from the TimeSpan and switches to total-minutes mode. ActivityAsString then reads as total
 * minutes plus the minutes abbreviation, e.g. 150 for two and a half hours.
 */
using Component.Contracts;
using System.Globalization;

namespace Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

public class PhysicalActivitySumDisplayViewModel : TimeActivitySumDisplayViewModel
{
    public PhysicalActivitySumDisplayViewModel(IUiThreadService uiThreadService, ILocalizationService localizationService)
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

    public override void UpdateForHistory(TimeSpan activity)
    {
        UpdateInternal(activity);

        // Show total hours only
        ShouldShowTotalHours = true;
        ShouldShowTotalMinutes = false;
        ShouldShowHoursAndMinutes = false;
        // History also stores the ceiling hour count in Hours, e.g. 2 h 15 min gives 3.
        // ActivityAsString still shows total minutes because ShouldShowHoursAndMinutes stays
        // false.
        Hours = _formatedHours;
    }

    public override void UpdateForOverview(TimeSpan activity)
    {
        UpdateInternal(activity);
    }

    private void UpdateInternal(TimeSpan activity)
    {
        UpdateTimeComponentInternal(activity);
    } 

    private void UpdateTimeComponentInternal(TimeSpan activity)
    {
        var localizedHoursAbbreviation = LocalizationService.GetLocalizedString("Wellbeing_TimeFormatShort_Hours");
        var localizedMinutesAbbreviation = LocalizationService.GetLocalizedString("Wellbeing_TimeFormatShort_Minutes");

        HoursAbbreviation = localizedHoursAbbreviation;
        MinutesAbbreviation = localizedMinutesAbbreviation;
        // Casting truncates, e.g. 90.9 minutes gives 90.
        TotalMinutes = ((int)activity.TotalMinutes).ToString(CultureInfo.InvariantCulture);
        Hours = activity.Hours.ToString(CultureInfo.InvariantCulture);
        Minutes = activity.Minutes.ToString("D2", CultureInfo.InvariantCulture);
        // Math.Round without a mode rounds halves to even, so 2.5 hours gives 2 and 3.5 gives 4.
        TotalHours = Math.Round(activity.TotalHours).ToString(CultureInfo.InvariantCulture);

        FormatHoursForHistoryLongPeriod(activity);

        // Show minutes only
        ShouldShowTotalHours = false;
        // These flags are reset on every update, so UpdateForHistory sets its own flags after this
        // call.
        ShouldShowTotalMinutes = true;
        ShouldShowHoursAndMinutes = false;

        OnPropertyChanged(nameof(ActivityAsString));
    }   
    
    private string FormatActivityAsString()
    {
        // Only ShouldShowHoursAndMinutes selects the hours-and-minutes form, e.g. 2 h 05 min, with
        // Minutes padded to two digits; otherwise total minutes are shown.
        return !ShouldShowHoursAndMinutes ? (TotalMinutes + " " + MinutesAbbreviation) : $"{Hours} {HoursAbbreviation} {Minutes} {MinutesAbbreviation}";
    }
}
