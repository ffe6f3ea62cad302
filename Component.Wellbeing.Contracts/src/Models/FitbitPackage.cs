using System;

namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// One minute of hearing aid data logging, stored as a row of the FitbitPackage table. Fifteen
/// packages with one PacketGuid make up one fit packet.
/// </summary>
public class FitbitPackage
{
    public string Guid { get; set; }
    public string PacketGuid { get; set; }

    /// <summary>
    /// Position of the package within its packet, from 1.
    /// </summary>
    public int Order { get; set; }

    public long OwnVoiceRaw { get; set; }
    public long Class1Raw { get; set; }
    public long Class2Raw { get; set; }
    public long Class3Raw { get; set; }
    public long Class4Raw { get; set; }
    public long Class5Raw { get; set; }
    public long Class6Raw { get; set; }
    public int LevelMax { get; set; }
    public int LevelMean { get; set; }
    public uint WindActivity { get; set; }
    public uint Classes { get; set; }

    /// <summary>
    /// The hearing aid's mobility class number, see MobilityClass.
    /// </summary>
    public uint MobilityClass { get; set; }

    public uint Hp { get; set; }
    public uint Levels { get; set; }
    public int PackageNumber { get; set; }
    public DateTime FetchTime { get; set; }
    public int OperationTimeCounter { get; set; }
    public int LatestFitMinute { get; set; }
    public DateTime EstimatedTimestampMin { get; set; }
    public DateTime EstimatedTimestampMax { get; set; }

    /// <summary>
    /// Cumulative step counter; null on hearing aids without one.
    /// </summary>
    public uint? StepCounter { get; set; }

    public bool Estimated { get; set; }

    /// <summary>
    /// True for packages made up to fill activity whose packets were lost.
    /// </summary>
    public bool Artificial { get; set; }

    public string HearingAidFirmwareVersion { get; set; }
    public string HearingAidSerialNumber { get; set; }
    public string AppVersion { get; set; }
}
