using System;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using Component.Wellbeing.Contracts.Services;

namespace Component.Wellbeing.Data.DeviceReadout.Services;

/// <summary>
/// Passes the readout's start, progress and end on to everyone listening.
/// </summary>
public class DataReadoutLifecycle : IDataReadoutLifecycle
{
    public event EventHandler<DataReadoutStartedEventArgs> DataReadoutStarted;
    public event EventHandler<int> DataReadoutProgress;
    public event EventHandler DataReadoutEnded;

    public void InvokeDataReadoutStarted(int packetCount)
    {
        DataReadoutStarted?.Invoke(this, new DataReadoutStartedEventArgs(packetCount));
    }

    public void InvokeDataReadoutProgress(int offset)
    {
        DataReadoutProgress?.Invoke(this, offset);
    }

    public void InvokeDataReadoutEnded()
    {
        DataReadoutEnded?.Invoke(this, EventArgs.Empty);
    }
}
