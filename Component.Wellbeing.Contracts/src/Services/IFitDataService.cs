using System;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;

namespace Component.Wellbeing.Contracts.Services;

/// <summary>
/// Reads fit packets from the hearing aids whenever a readout is triggered.
/// </summary>
public interface IFitDataService
{
    /// <summary>
    /// Raised when the first readout of a hearing aid has completed.
    /// </summary>
    event EventHandler<InitialReadoutCompleteEventArgs> InitialReadoutComplete;
}
