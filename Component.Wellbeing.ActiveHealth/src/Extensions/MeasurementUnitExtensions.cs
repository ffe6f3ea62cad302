using System;
using System.Linq;
using Component.Wellbeing.ActiveHealth.Helper;

namespace Component.Wellbeing.ActiveHealth.Extensions;

/// <summary>
/// Converts measurement units to and from the symbols shown and stored by the settings screens.
/// </summary>
public static class MeasurementUnitExtensions
{
    /// <summary>
    /// The unit's symbol, e.g. "kg" or "cm".
    /// </summary>
    public static string ToSymbol(this MeasurementUnit unit) => unit switch
    {
        MeasurementUnit.Kilometer => "km",
        MeasurementUnit.Miles => "mi",
        MeasurementUnit.Kilograms => "kg",
        MeasurementUnit.Pounds => "lbs",
        MeasurementUnit.Centimeters => "cm",
        MeasurementUnit.FeetAndInches => "ft",
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    /// <summary>
    /// The unit whose symbol the text is.
    /// </summary>
    public static MeasurementUnit ToMeasurementUnit(this string symbol) =>
        Enum.GetValues<MeasurementUnit>().First(unit => unit.ToSymbol() == symbol);
}
