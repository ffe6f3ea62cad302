using System;

namespace Component.Wellbeing.Contracts.Models.WellbeingEventArgs;

/// <summary>
/// Tells how many packets a starting readout will read.
/// </summary>
public class DataReadoutStartedEventArgs : EventArgs
{
    public DataReadoutStartedEventArgs(int packetCount)
    {
        PacketCount = packetCount;
    }

    public int PacketCount { get; }
}
