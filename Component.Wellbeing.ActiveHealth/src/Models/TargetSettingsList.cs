using System.Collections.Generic;

namespace Component.Wellbeing.ActiveHealth.Models;

/// <summary>
/// One picker column of goal values, with the unit it is shown in.
/// </summary>
public class TargetSettingsList : List<string>
{
    /// <summary>
    /// Creates a column without a unit.
    /// </summary>
    public TargetSettingsList()
    {
    }

    /// <summary>
    /// Creates a column in the given unit.
    /// </summary>
    public TargetSettingsList(string unit)
    {
        Unit = unit;
    }

    /// <summary>
    /// The unit the values are in.
    /// </summary>
    public string Unit { get; set; }
}
