using Component.Wellbeing.ActiveHealth.Helper;

namespace Component.Wellbeing.ActiveHealth.Models;

/// <summary>
/// The user's height in both unit systems and the unit the user prefers.
/// </summary>
public class MetricAndImperialHeight
{
    /// <summary>
    /// Creates the height.
    /// </summary>
    public MetricAndImperialHeight(MeasurementUnit preferredUnit, double heightInCm, double heightInInches)
    {
        PreferredUnit = preferredUnit;
        HeightInCm = heightInCm;
        HeightInInches = heightInInches;
    }

    /// <summary>
    /// The unit the user prefers.
    /// </summary>
    public MeasurementUnit PreferredUnit { get; set; }

    /// <summary>
    /// The height in centimetres.
    /// </summary>
    public double HeightInCm { get; set; }

    /// <summary>
    /// The height in inches.
    /// </summary>
    public double HeightInInches { get; set; }

    /// <summary>
    /// A copy that later changes to this instance do not affect.
    /// </summary>
    public MetricAndImperialHeight CreateCopy() => new(PreferredUnit, HeightInCm, HeightInInches);

    /// <inheritdoc />
    public override bool Equals(object obj) =>
        obj is MetricAndImperialHeight other
        && PreferredUnit == other.PreferredUnit
        && HeightInCm.Equals(other.HeightInCm)
        && HeightInInches.Equals(other.HeightInInches);

    /// <inheritdoc />
    public override int GetHashCode() => System.HashCode.Combine(PreferredUnit, HeightInCm, HeightInInches);
}
