/*
 * Turns a timestamp into a localized relative phrase, prefixed by a localized updated word.
 * HumanizeDate measures the span to the provider's current UTC time and walks an ordered ladder of
 * thresholds. The first match wins, so each case only needs its upper bound. Counted phrases pass
 * an integer into FormatLocalizedString, which substitutes it into the localized template.
 */
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Interfaces;
using System.Globalization;

namespace Component.Wellbeing.ActiveHealth.Services;

public class Humanizer: IHumanizer
{
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly ILocalizationService _localizationService;

    public Humanizer(IDateTimeProvider dateTimeProvider, ILocalizationService localizationService)
    {
        _dateTimeProvider = dateTimeProvider;
        _localizationService = localizationService;
    }

    public string HumanizeDate(DateTime dateToBeHumanized)
    {
        // If the DateTime parameter is default, the date is not updated
        if (dateToBeHumanized == default)
        {
            return _localizationService.GetLocalizedString("Wellbeing_NotUpdated");
        }

        // DateTime subtraction ignores Kind, so the input is compared with UtcNow as if it were
        // UTC.
        var currentDate = _dateTimeProvider.UtcNow;
        var timeSinceEvent = currentDate - dateToBeHumanized;
        switch (timeSinceEvent)
        {
            // A timestamp later than now yields the same not-updated text as a missing date.
            case var _ when timeSinceEvent < TimeSpan.Zero:
                return _localizationService.GetLocalizedString("Wellbeing_NotUpdated");
            case var _ when timeSinceEvent < TimeSpan.FromMinutes(1): // less than one minute
                return FormatLocalizedString("Wellbeing_Just_Now");

            case var _ when timeSinceEvent < TimeSpan.FromMinutes(2): // less than two minutes
                return FormatLocalizedString("Wellbeing_One_Minute_Ago");

            case var _ when timeSinceEvent < TimeSpan.FromHours(1): // less than 60 minutes
                // The Minutes component floors the span, e.g. 45 min 50 s gives 45; earlier cases
                // guarantee at least 2 here.
                var minutesFloor = timeSinceEvent.Minutes;
                return FormatLocalizedString("Wellbeing_X_Minutes_Ago", minutesFloor);

            case var _ when timeSinceEvent < TimeSpan.FromHours(2): // less than two hours
                return FormatLocalizedString("Wellbeing_One_Hour_Ago");

            case var _ when timeSinceEvent < TimeSpan.FromDays(1): // less than 24 hours
                // Example: 5 h 40 min gives 5; the span is under a day, so the Hours component
                // equals the whole hours elapsed.
                var hoursFloor = timeSinceEvent.Hours;
                return FormatLocalizedString("Wellbeing_X_Hours_Ago", hoursFloor);

            case var _ when timeSinceEvent < TimeSpan.FromDays(2): // less than two days
                return FormatLocalizedString("Wellbeing_One_Day_Ago");

            case var _ when timeSinceEvent < TimeSpan.FromDays(7): // less than 7 days
                // The Days component is 2 to 6 here, e.g. 3 days 20 hours gives 3.
                var daysFloor = timeSinceEvent.Days;
                return FormatLocalizedString("Wellbeing_X_Days_Ago", daysFloor);

            case var _ when timeSinceEvent < TimeSpan.FromDays(14): // Less than two weeks
                return FormatLocalizedString("Wellbeing_One_Week_Ago");

            case var _ when timeSinceEvent < TimeSpan.FromDays(31): // Less than a month
                // Example: 20 days gives floor(20 / 7) = 2 weeks; spans of 14 to 30 days yield 2
                // to 4.
                var weeksFloor = Math.Floor(timeSinceEvent.TotalDays / 7.0);
                return FormatLocalizedString("Wellbeing_X_Weeks_Ago", (int)weeksFloor);

            case var _ when timeSinceEvent < TimeSpan.FromDays(60): // less than 60 days
                return FormatLocalizedString("Wellbeing_One_Month_Ago");

            case var _ when timeSinceEvent < TimeSpan.FromDays(365): // less than 365 days
                // Example: 100 days gives 14 whole weeks, then floor(14 / 4) = 3 months.
                var weeks = Math.Floor(timeSinceEvent.TotalDays / 7.0);
                var monthsFloor = Math.Floor(weeks / 4.0); // A month is considered to have 4 weeks: https://en.wikipedia.org/wiki/Month
                return FormatLocalizedString("Wellbeing_X_Months_Ago", (int)monthsFloor);

            case var _ when timeSinceEvent < TimeSpan.FromDays(730): // Less than 2 years
                return FormatLocalizedString("Wellbeing_One_Year_Ago");

            default:
                // Counts calendar year boundaries crossed, not 365-day blocks, so two spans of
                // equal length can give different numbers.
                var yearsFloor = currentDate.Year - dateToBeHumanized.Year;
                return FormatLocalizedString("Wellbeing_X_Years_Ago", yearsFloor);
        }
    }

    private string FormatLocalizedString(string key, int interval = 0)
    {
        // Output is the updated word, a space, then the template with interval as placeholder
        // zero. Templates without a placeholder ignore the default 0. Invariant culture keeps the
        // number in plain digits.
        return _localizationService.GetLocalizedString("Wellbeing_Updated") + " " + string.Format(CultureInfo.InvariantCulture,
            _localizationService.GetLocalizedString(key), interval);
    }
}
