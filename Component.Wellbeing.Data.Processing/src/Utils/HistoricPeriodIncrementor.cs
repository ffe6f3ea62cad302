using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Extensions;
using NodaTime;

namespace Component.Wellbeing.Data.Processing.Utils;

/// <summary>
/// Walks consecutive periods. Each PeriodEnd becomes the next PeriodStart, so the periods never
/// leave gaps. MoveNext has no limit, and GetPeriodsCount says how many steps to take.
/// </summary>
internal class HistoricPeriodIncrementor
{
    private readonly HistoricPeriod _period;
    private readonly IDateTimeProvider _dateTimeProvider;
    private LocalDateTime _currentTime;
    public DateTime PeriodStart { get; private set; }

    public DateTime PeriodEnd { get; private set; }

    internal HistoricPeriodIncrementor(HistoricPeriod period, IDateTimeProvider dateTimeProvider,
                                       DateTime? endDate = null)
    {
        _period = period;
        _dateTimeProvider = dateTimeProvider;

        InitializeCurrentTime(period, endDate);
        PeriodStart = _currentTime.ToDateTime();
        IncrementCurrentTime();
        PeriodEnd = _currentTime.ToDateTime();
    }

    public void MoveNext()
    {
        PeriodStart = PeriodEnd;
        IncrementCurrentTime();
        PeriodEnd = _currentTime.ToDateTime();
    }

    private void InitializeCurrentTime(HistoricPeriod period, DateTime? endDate = null)
    {
        // Without an explicit endDate, the last period is the one containing now.
        endDate ??= _dateTimeProvider.Now;

        var time = LocalDateTime.FromDateTime(endDate.Value);
        if (period == HistoricPeriod.Weekday)
        {
            // we start from today midnight
            _currentTime = time.Date.AtMidnight();
        }
        else if (period == HistoricPeriod.Month)
        {
            // Four weeks starting on a Monday, the last one being the current week

            var periodBeforeCount = -3;
            // Previous is strictly earlier, so on a Monday it returns the Monday a week back.
            // Using -2 then still lands three weeks before the current week's Monday, which keeps
            // four weeks in total.
            if (time.DayOfWeek == IsoDayOfWeek.Monday)
            {
                periodBeforeCount = -2;
            }

            _currentTime = time.Date.Previous(IsoDayOfWeek.Monday).AtMidnight().PlusWeeks(periodBeforeCount);
        }
        else if (period == HistoricPeriod.Week)
        {
            // Today minus 6 days gives seven one-day periods, the last of which is today.
            _currentTime = time.Date.AtMidnight().PlusDays(-6);
        }
        else if (period == HistoricPeriod.Year)
        {
            // We want the first to be the current month number X minus 11 months
            // E.g. if current month is August 2023, then the first month is September 2022

            _currentTime = time.Date.AtMidnight().PlusMonths(-11);
            // Snaps back to the first of the month. For example, day 15 minus 14 days gives day 1.
            // Any day clamped by PlusMonths is also covered.
            _currentTime = _currentTime.PlusDays(-(_currentTime.Day - 1));
        }
    }

    private void IncrementCurrentTime()
    {
        // The periods run 00–12, 12–18 and 18–24, which matches GetPeriodsCount's 3.
        if (_period == HistoricPeriod.Weekday)
        {
            // first period is midnight to noon, the following ones are 6 hours long
            _currentTime = _currentTime.TimeOfDay.TickOfDay == 0
                ? _currentTime.PlusHours(12)
                : _currentTime.PlusHours(6);
        }
        else if (_period == HistoricPeriod.Month)
        {
            // Increment by 1 week
            _currentTime = _currentTime.PlusWeeks(1);
        }
        else if (_period == HistoricPeriod.Week)
        {
            // Increment by 1 day
            _currentTime = _currentTime.PlusDays(1);
        }
        else if (_period == HistoricPeriod.Year)
        {
            // Increment by 1 month
            _currentTime = _currentTime.PlusMonths(1);
        }
    }

    public int GetPeriodsCount()
    {
        switch(_period)
        {
            case HistoricPeriod.Weekday: return 3;
            case HistoricPeriod.Week: return 7;
            case HistoricPeriod.Month: return 4;
            case HistoricPeriod.Year: return 12;
        }

        // For an unrecognised period, the current time is never set or moved, so PeriodStart
        // equals PeriodEnd.
        return 0;
    }
}
