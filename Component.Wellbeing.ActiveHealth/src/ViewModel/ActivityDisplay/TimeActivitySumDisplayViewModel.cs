/*
 * Base for duration displays. It holds bindable hour, minute, total and abbreviation strings, plus
 * three flags that subclasses set to pick a display form. Every public setter goes through
 * SetValue so bound views refresh. The ceiling hour text is kept in a plain protected field, which
 * subclasses copy into a bindable property.
 */
using Component.Contracts;

namespace Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

public abstract class TimeActivitySumDisplayViewModel : ActivitySumDisplayViewModel<TimeSpan>
{
    private readonly ILocalizationService _localizationService;

    private string _hours;
    private string _minutes;
    private string _totalHours;
    private string _totalMinutes;
    private string _hoursAbbreviation;
    private string _minutesAbbreviation;
    private bool _shouldShowTotalMinutes;
    private bool _shouldShowTotalHours;
    private bool _shouldShowHoursAndMinutes;
    /// <summary>
    /// Set only by FormatHoursForHistoryLongPeriod and raises no change notification; subclasses
    /// copy it into TotalHours or Hours after calling that method.
    /// </summary>
    protected string _formatedHours;

    /// <summary>
    /// Exposes the injected service read-only to subclasses for abbreviation lookups.
    /// </summary>
    protected ILocalizationService LocalizationService
    {
        get => _localizationService;
    }

    /// <summary>
    /// Subclasses fill this with the hour component of the span, not total hours, so 26 h 10 min
    /// gives 2.
    /// </summary>
    public string Hours
    {
        get => _hours;
        set => SetValue(ref _hours, value);
    }

    public string Minutes
    {
        get => _minutes;
        set => SetValue(ref _minutes, value);
    }

    public string TotalHours
    {
        get => _totalHours;
        set => SetValue(ref _totalHours, value);
    }

    public string TotalMinutes
    {
        get => _totalMinutes;
        set => SetValue(ref _totalMinutes, value);
    }

    public string HoursAbbreviation
    {
        get => _hoursAbbreviation;
        set => SetValue(ref _hoursAbbreviation, value);
    }

    public string MinutesAbbreviation
    {
        get => _minutesAbbreviation;
        set => SetValue(ref _minutesAbbreviation, value);
    }  
    
    public bool ShouldShowTotalMinutes
    {
        get => _shouldShowTotalMinutes;
        set => SetValue(ref _shouldShowTotalMinutes, value);
    }    
    
    public bool ShouldShowTotalHours
    {
        get => _shouldShowTotalHours;
        set => SetValue(ref _shouldShowTotalHours, value);
    }    
    
    public bool ShouldShowHoursAndMinutes
    {
        get => _shouldShowHoursAndMinutes;
        set => SetValue(ref _shouldShowHoursAndMinutes, value);
    }

    protected TimeActivitySumDisplayViewModel(IUiThreadService uiThreadService, 
        ILocalizationService localizationService)
        : base(uiThreadService)
    {
        _localizationService = localizationService;
        // Total-minutes mode is the starting display before any update.
        ShouldShowTotalMinutes = true;
    }

    /// <summary>
    /// Hours should be ceiling
    /// Example, TotalHours is:
    /// 2h 30m  = 2,5 => 3H
    /// 2h 0m   = 2   => 2H
    /// 0h 30m  = 0,5 => 1H
    /// 2h 15m  = 2,25 => 3H
    /// 0h 0m   = 0 => 0H
    /// </summary>
    protected void FormatHoursForHistoryLongPeriod(TimeSpan activity)
    {
        _formatedHours = Math.Ceiling(activity.TotalHours).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
