/*
 * Records one fit packet read from the device, with the current and previous fetch and operation
 * times. PacketNumber reads through FitPacket, so FitPacket must be set before it is read.
 */
using System;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class FitPacketPersistenceDto
{
    public string? Guid { get; set; }
    public FitPacketDto FitPacket { get; set; }
    public DateTime FetchTime { get; set; }
    public int OperationTime { get; set; }
    public uint LatestFitMinute { get; set; }
    public uint PacketNumber => FitPacket.PacketNumber;
    public int PreviousOperationTime { get; set; }
    public DateTime PreviousFetchTime { get; set; }
}
