namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// The four history views. Today is split into three parts of the day, the last seven days into
/// days, the last four calendar weeks into weeks and the last twelve months into months; the other
/// names are the same views as they are called elsewhere.
/// </summary>
public enum HistoricPeriod
{
    Weekday,
    Week,
    Month,
    Year,
    Today = Weekday,
    Day = Weekday,
    Daily = Weekday,
    ThreeTimesOfToday = Weekday,
    LastSevenDays = Week,
    Weekly = Week,
    CalendarWeek = Month,
    LastFourWeeks = Month,
    Monthly = Month,
    LastTwelveMonths = Year,
    Yearly = Year,
    SixMonths = Year
}
