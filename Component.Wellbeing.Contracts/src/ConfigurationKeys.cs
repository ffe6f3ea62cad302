using System;
using Component.Contracts.Models;
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Contracts;

/// <summary>
/// Settings shared by the wellbeing packages. A key that another package also declares carries the
/// same scope and name, so both read and write one stored value.
/// </summary>
public static class ConfigurationKeys
{
    /// <summary>
    /// Whether the wellbeing feature is switched on for the connected hearing aids.
    /// </summary>
    public static readonly ConfigurationKey<bool> IsWellbeingActive = new("Wellbeing", "IsWellbeingActive", false);

    /// <summary>
    /// Whether own-voice detection training succeeded on the hearing aids.
    /// </summary>
    public static readonly ConfigurationKey<FeatureStatus> OVPFeatureStatus = new("Wellbeing", "OVPFeatureStatus", FeatureStatus.Unknown);

    /// <summary>
    /// Whether the social activity feature is offered.
    /// </summary>
    public static readonly ConfigurationKey<FeatureStatus> TALLALINFeatureStatus = new("Wellbeing", "TALLALINFeatureStatus", FeatureStatus.Unknown);

    /// <summary>
    /// Lifetime long-term activity last read from the hearing aid.
    /// </summary>
    public static readonly ConfigurationKey<LongTermActivity> TotalLongTermActivity = new("Wellbeing", "TotalLongTermActivity", null);

    /// <summary>
    /// Long-term activity already covered by stored packages.
    /// </summary>
    public static readonly ConfigurationKey<LongTermActivity> CatchedUpLongTermActivity = new("Wellbeing", "CatchedUpLongTermActivity", null);

    /// <summary>
    /// Activity last found missing between readouts.
    /// </summary>
    public static readonly ConfigurationKey<MissingActivity> MissingLongTermActivity = new("Wellbeing", "MissingLongTermActivity", null);

    /// <summary>
    /// Time up to which activity has been estimated.
    /// </summary>
    public static readonly ConfigurationKey<DateTime> PreviousEstimationDate = new("Wellbeing", "PreviousEstimationDate", default);

    /// <summary>
    /// When the latest fit packet was received; the readout stores it under this scope and name.
    /// </summary>
    public static readonly ConfigurationKey<DateTime> LatestFitPackageReceived = new("DeviceInteraction", "LatestFitPacketReceived", default);

    /// <summary>
    /// Days between the two latest syncs.
    /// </summary>
    public static readonly ConfigurationKey<double> ElapsedDaysSincePreviousSync = new("Wellbeing", "ElapsedDaysSincePreviousSync", 0);

    /// <summary>
    /// Hours of operation whose packets were overwritten before they could be read.
    /// </summary>
    public static readonly ConfigurationKey<double> MissedOperationTimeHours = new("Wellbeing", "MissedOperationTimeHours", 0);
}
