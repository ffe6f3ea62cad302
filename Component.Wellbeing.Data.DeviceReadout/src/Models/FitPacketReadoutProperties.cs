/*
 * Gives a packet's immutable readout position for occurrence estimation. Offset and
 * NumberOfPackets shift the estimates by 15 minutes per unit, RestartsBefore and RestartsAfter
 * scale the average gap, and LatestFitMinute is subtracted from both fetch times.
 */
namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class FitPacketReadoutProperties
{
    public uint LatestFitMinute { get; }
    public int Offset { get; }
    public int RestartsBefore { get; }
    public int RestartsAfter { get; }
    public int NumberOfPackets { get; }

    public FitPacketReadoutProperties(uint latestFitMinute,
                                      int offset,
                                      int restartsBefore,
                                      int restartsAfter,
                                      int numberOfPackets)
    {
        LatestFitMinute = latestFitMinute;
        Offset = offset;
        RestartsBefore = restartsBefore;
        RestartsAfter = restartsAfter;
        NumberOfPackets = numberOfPackets;
    }
}
