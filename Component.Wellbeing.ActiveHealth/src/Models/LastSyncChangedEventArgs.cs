using System;

namespace Component.Wellbeing.ActiveHealth.Models;

/// <summary>
/// Carries the text telling when the data was last synchronised.
/// </summary>
public class LastSyncChangedEventArgs : EventArgs
{
    /// <summary>
    /// Creates the event data.
    /// </summary>
    public LastSyncChangedEventArgs(string lastSync)
    {
        LastSync = lastSync;
    }

    /// <summary>
    /// The text to show.
    /// </summary>
    public string LastSync { get; }
}
