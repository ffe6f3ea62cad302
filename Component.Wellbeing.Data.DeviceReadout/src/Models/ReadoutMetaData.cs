/*
 * Holds the mutable metadata of one readout: current and previous fetch start times and operation
 * times, latest fit minute, trigger reason, previous and current serial numbers, and whether the
 * hearing aid changed.
 */
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class ReadoutMetaData
{
    public DateTime CurrentFetchTimeStart { get; set; }

    public DateTime PreviousFetchTimeStart { get; set; }

    public int CurrentOperationTime { get; set; }

    public int PreviousOperationTime { get; set; }

    public uint LatestFitMinute { get; set; }

    public string? ReadoutReason { get; set; }

    public string? PreviousSerialNumber { get; set; }

    public string CurrentSerialNumber { get; set; }
    public bool HearingAidHasChanged { get; set; }
}
