using System;

namespace Component.Wellbeing.ActiveHealth.Models;

/// <summary>
/// Carries the text telling whether data is being updated or when it was last updated.
/// </summary>
public class DataUpdateChangedEventArgs : EventArgs
{
    /// <summary>
    /// Creates the event data.
    /// </summary>
    public DataUpdateChangedEventArgs(string dataUpdatingLabelValue)
    {
        DataUpdatingLabelValue = dataUpdatingLabelValue;
    }

    /// <summary>
    /// The text to show.
    /// </summary>
    public string DataUpdatingLabelValue { get; }
}
