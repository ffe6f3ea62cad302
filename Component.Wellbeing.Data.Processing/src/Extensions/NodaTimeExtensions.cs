/*
 * Converts a NodaTime LocalDateTime into a DateTime marked DateTimeKind.Local. Components are
 * copied down to the millisecond, so finer ticks are dropped.
 */
using NodaTime;

namespace Component.Wellbeing.Data.Processing.Extensions;

internal static class NodaTimeExtensions
{
    internal static DateTime ToDateTime(this LocalDateTime localDateTime)
    {
        return new DateTime(localDateTime.Year, localDateTime.Month, localDateTime.Day, localDateTime.Hour, localDateTime.Minute, localDateTime.Second, localDateTime.Millisecond, DateTimeKind.Local);
    }
}
