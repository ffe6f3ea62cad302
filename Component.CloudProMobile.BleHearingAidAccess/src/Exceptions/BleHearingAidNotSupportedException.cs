/*
 * Exception for a hearing aid whose programming service reports itself as unsupported.
 * BleHearingAid's Init throws it with the side's address, and it propagates out of Connect instead
 * of triggering a retry.
 */
using System;

namespace Component.CloudProMobile.BleHearingAidAccess.Exceptions;

public class BleHearingAidNotSupportedException : BleHearingAidException
{
    public BleHearingAidNotSupportedException(string bleHearingAidId) : base(bleHearingAidId)
    {
    }

    public BleHearingAidNotSupportedException(string message, string bleHearingAidId) : base(message, bleHearingAidId)
    {
    }

    public BleHearingAidNotSupportedException(string message, Exception innerException, string bleHearingAidId) : base(message, innerException, bleHearingAidId)
    {
    }
}
