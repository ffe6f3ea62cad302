using System;

namespace Component.DataCollection.Extensions;

/// <summary>
///     Class for extending <see cref="DateTime" />.
/// </summary>
internal static class DateTimeExtension
{
    /// <summary>
    ///     Checks if the current date is greater than the specified date.
    /// </summary>
    /// <param name="thisDate">The current date.</param>
    /// <param name="compareDate">The date to compare.</param>
    /// <returns>True if the current date is greater, otherwise false.</returns>
    public static bool IsGreaterThan(this DateTime thisDate, DateTime compareDate)
    {
        // DateTime.Compare looks only at Ticks, not Kind, so a UTC and a local value with equal
        // ticks compare as equal.
        return DateTime.Compare(thisDate, compareDate) > 0;
    }

    /// <summary>
    ///     Checks if the current date is greater than the specified date and calculates the time difference.
    /// </summary>
    /// <param name="thisDate">The current date.</param>
    /// <param name="compareDate">The date to compare.</param>
    /// <param name="timeSpan">The time difference between the current date and the specified date.</param>
    /// <returns>True if the current date is greater, otherwise false.</returns>
    /// <remarks>If the current date is not greater, the time difference will be zero.</remarks>
    public static bool IsGreaterThan(this DateTime thisDate, DateTime compareDate, out TimeSpan timeSpan)
    {
        // Equal dates return false with a zero span.
        if (IsGreaterThan(thisDate, compareDate))
        {
            // Always positive here, for example 12:30 against 12:00 gives 00:30:00.
            timeSpan = thisDate - compareDate;
            return true;
        }

        timeSpan = TimeSpan.Zero;
        return false;
    }

    /// <summary>
    ///     Checks if the current date is less than the specified date.
    /// </summary>
    /// <param name="thisDate">The current date.</param>
    /// <param name="compareDate">The date to compare.</param>
    /// <returns>True if the current date is less, otherwise false.</returns>
    public static bool IsLessThan(this DateTime thisDate, DateTime compareDate)
    {
        // Compares ticks only, as IsGreaterThan does.
        return DateTime.Compare(thisDate, compareDate) < 0;
    }

    /// <summary>
    ///     Checks if the current date is less than the specified date and calculates the time difference.
    /// </summary>
    /// <param name="thisDate">The current date.</param>
    /// <param name="compareDate">The date to compare.</param>
    /// <param name="timeSpan">The time difference between the current date and the specified date.</param>
    /// <returns>True if the current date is less, otherwise false.</returns>
    /// <remarks>If the current date is not less, the time difference will be zero.</remarks>
    public static bool IsLessThan(this DateTime thisDate, DateTime compareDate, out TimeSpan timeSpan)
    {
        if (IsLessThan(thisDate, compareDate))
        {
            // Subtracted as compareDate minus thisDate so the span is positive.
            timeSpan = compareDate - thisDate;
            return true;
        }

        timeSpan = TimeSpan.Zero;
        return false;
    }
}
