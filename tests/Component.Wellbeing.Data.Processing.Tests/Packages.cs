using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Data.Processing.Tests;

/// <summary>
/// Builds stored packages: one minute each, with speech counts that score as social activity.
/// </summary>
internal static class Packages
{
    public static FitbitPackage At(DateTime time, uint mobilityClass, uint? steps = null, int otc = 1, int packageNumber = 1, int order = 1) => new()
    {
        Guid = Guid.NewGuid().ToString(),
        EstimatedTimestampMin = time,
        EstimatedTimestampMax = time,
        FetchTime = time,
        MobilityClass = mobilityClass,
        StepCounter = steps,
        OperationTimeCounter = otc,
        PackageNumber = packageNumber,
        Order = order,
        HearingAidSerialNumber = "SN-1",
        Class1Raw = 7,
        Class2Raw = 9,
        LevelMean = 56,
        OwnVoiceRaw = 2
    };

    /// <summary>
    /// Fifteen minutes of one class from start, one packet.
    /// </summary>
    public static IEnumerable<FitbitPackage> Packet(DateTime start, uint mobilityClass, uint firstSteps, int otc) =>
        Enumerable.Range(0, 15).Select(i => At(start.AddMinutes(i), mobilityClass, firstSteps + (uint)i, otc, otc, i + 1));
}
