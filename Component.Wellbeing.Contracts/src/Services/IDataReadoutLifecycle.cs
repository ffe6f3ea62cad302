using System;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;

namespace Component.Wellbeing.Contracts.Services;

/// <summary>
/// Announces the start, progress and end of a readout.
/// </summary>
public interface IDataReadoutLifecycle
{
    event EventHandler<DataReadoutStartedEventArgs> DataReadoutStarted;

    /// <summary>
    /// Raised with the offset of each packet read.
    /// </summary>
    event EventHandler<int> DataReadoutProgress;

    event EventHandler DataReadoutEnded;

    void InvokeDataReadoutStarted(int packetCount);

    void InvokeDataReadoutProgress(int offset);

    void InvokeDataReadoutEnded();
}
