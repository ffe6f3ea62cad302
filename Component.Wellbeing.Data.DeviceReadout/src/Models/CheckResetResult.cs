/*
 * Holds the immutable outcome of a data-logging reset check: whether a reset was detected, whether
 * initialization is needed, and the reset time, which may be null.
 */
using System;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class CheckResetResult
{
    public DateTime? ResetDateTime { get; }
    public bool IsResetDetected { get; }
    public bool IsInitializationNeeded { get; }

    public CheckResetResult(bool isResetDetected,
                            bool isInitializationNeeded,
                            DateTime? resetDateTime)
    {
        ResetDateTime = resetDateTime;
        IsResetDetected = isResetDetected;
        IsInitializationNeeded = isInitializationNeeded;
    }

}
