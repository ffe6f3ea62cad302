/*
 * Computes a one-day window of midnight bounds from the provider's current time. For
 * DayBeforeYesterday the window runs from midnight one day back to midnight today. For any other
 * period it runs from midnight today to midnight tomorrow.
 */
using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Extensions;
using NodaTime;

namespace Component.Wellbeing.Data.Processing.Utils
{
    internal static class ActualPeriodDates
    {
        public static DateTime Start(ActualPeriod period, IDateTimeProvider dateTimeProvider)
        {
            // The time of day is dropped so both bounds fall exactly on midnight.
            var now = LocalDateTime.FromDateTime(dateTimeProvider.Now).Date.AtMidnight();
            // Example: if Now is 14:30 on the 10th, DayBeforeYesterday starts at the 9th 00:00 and
            // any other period starts at the 10th 00:00.
            return period == ActualPeriod.DayBeforeYesterday ? now.PlusDays(-1).ToDateTime() : now.ToDateTime();
        }
        
        public static DateTime End(ActualPeriod period, IDateTimeProvider dateTimeProvider)
        {
            var now = LocalDateTime.FromDateTime(dateTimeProvider.Now).Date.AtMidnight();
            return period == ActualPeriod.DayBeforeYesterday ? now.ToDateTime() : now.PlusDays(1).ToDateTime();
        }
    }
}
