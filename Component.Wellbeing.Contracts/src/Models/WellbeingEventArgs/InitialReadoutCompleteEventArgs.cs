using System;

namespace Component.Wellbeing.Contracts.Models.WellbeingEventArgs;

/// <summary>
/// Tells whether the first readout of the hearing aid has completed.
/// </summary>
public class InitialReadoutCompleteEventArgs : EventArgs
{
    public InitialReadoutCompleteEventArgs(bool isComplete)
    {
        IsComplete = isComplete;
    }

    public bool IsComplete { get; }
}
