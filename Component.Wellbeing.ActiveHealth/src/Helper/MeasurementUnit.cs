namespace Component.Wellbeing.ActiveHealth.Helper;

/// <summary>
/// Units of distance, weight and height the user can prefer.
/// </summary>
public enum MeasurementUnit
{
    Kilometer,
    Miles,
    Kilograms,
    Pounds,
    Centimeters,
    FeetAndInches
}
