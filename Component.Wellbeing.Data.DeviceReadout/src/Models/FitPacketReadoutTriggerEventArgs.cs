/*
 * Event data for a fit packet readout trigger, carrying the reason as a string.
 */
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class FitPacketReadoutTriggerEventArgs : EventArgs
{
    public FitPacketReadoutTriggerEventArgs(string readoutReason)
    {
        ReadoutReason = readoutReason;
    }

    public string ReadoutReason { get; }
}
