using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Component.Wellbeing.ActiveHealth.Extensions;

/// <summary>
/// Date formatting for chart labels.
/// </summary>
public static class DateTimeExtensions
{
    /// <summary>
    /// The short date of the current culture without the year, e.g. "3/14" or "14.03".
    /// </summary>
    public static string ToShortDateWithoutYear(this DateTime dateTime)
    {
        var pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        var withoutYear = Regex.Replace(pattern, @"[^dM]*y+[^dM]*", string.Empty).Trim();
        return dateTime.ToString(withoutYear, CultureInfo.CurrentCulture);
    }
}
