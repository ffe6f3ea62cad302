/*
 * Holds the immutable result of a long-term activity reset check. FitPacketPersistence uses
 * ShouldResetLongTermHandlingConfigs to choose between resetting the long-term handling configs
 * and upserting caught-up activity after the packages are saved.
 */
using System;
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class LongTermHandlingResult
{
    public bool IsResetCheckSuccessful { get; }
    public bool ShouldResetLongTermHandlingConfigs { get; }
    public DateTime? LatestDataLoggingReset { get; }
    public DateTime? PreviousEstimationDate { get; }
    public LongTermActivity? CatchedUpLongTermActivity { get; }

    /// <summary>
    /// Short form for outcomes that carry no reset time, no previous estimation date and no
    /// caught-up activity; all three become null.
    /// </summary>
    public LongTermHandlingResult(bool isResetCheckSuccessful, bool shouldResetLongTermHandlingConfigs)
    : this(isResetCheckSuccessful, shouldResetLongTermHandlingConfigs, default, default, null)
    {
    }


    public LongTermHandlingResult(bool isResetCheckSuccessful,
                                  bool shouldResetLongTermHandlingConfigs,
                                  DateTime? latestDataLoggingReset,
                                  DateTime? previousEstimationDate,
                                  LongTermActivity? catchedUpLongTermActivity)
    {
        IsResetCheckSuccessful = isResetCheckSuccessful;
        LatestDataLoggingReset = latestDataLoggingReset;
        PreviousEstimationDate = previousEstimationDate;
        CatchedUpLongTermActivity = catchedUpLongTermActivity;
        ShouldResetLongTermHandlingConfigs = shouldResetLongTermHandlingConfigs;
    }
}
