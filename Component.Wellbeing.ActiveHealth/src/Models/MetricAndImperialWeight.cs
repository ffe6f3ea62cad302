using Component.Wellbeing.ActiveHealth.Helper;

namespace Component.Wellbeing.ActiveHealth.Models;

/// <summary>
/// The user's weight in both unit systems and the unit the user prefers.
/// </summary>
public class MetricAndImperialWeight
{
    /// <summary>
    /// Creates the weight.
    /// </summary>
    public MetricAndImperialWeight(MeasurementUnit preferredUnit, double weightInKg, double weightInPounds)
    {
        PreferredUnit = preferredUnit;
        WeightInKg = weightInKg;
        WeightInPounds = weightInPounds;
    }

    /// <summary>
    /// The unit the user prefers.
    /// </summary>
    public MeasurementUnit PreferredUnit { get; set; }

    /// <summary>
    /// The weight in kilograms.
    /// </summary>
    public double WeightInKg { get; set; }

    /// <summary>
    /// The weight in pounds.
    /// </summary>
    public double WeightInPounds { get; set; }

    /// <summary>
    /// A copy that later changes to this instance do not affect.
    /// </summary>
    public MetricAndImperialWeight CreateCopy() => new(PreferredUnit, WeightInKg, WeightInPounds);

    /// <inheritdoc />
    public override bool Equals(object obj) =>
        obj is MetricAndImperialWeight other
        && PreferredUnit == other.PreferredUnit
        && WeightInKg.Equals(other.WeightInKg)
        && WeightInPounds.Equals(other.WeightInPounds);

    /// <inheritdoc />
    public override int GetHashCode() => System.HashCode.Combine(PreferredUnit, WeightInKg, WeightInPounds);
}
