/*
 * Exception thrown when a connected hearing-aid side is not bonded, raised by BleHearingAid's bond
 * check during Connect. Each constructor hands the hearing aid's id to the base exception.
 */
using System;

namespace Component.CloudProMobile.BleHearingAidAccess.Exceptions;

public class BleHearingAidNotPairedException : BleHearingAidException
{
    public BleHearingAidNotPairedException(string bleHearingAidId) : base(bleHearingAidId)
    {
    }

    public BleHearingAidNotPairedException(string message, string bleHearingAidId) : base(message, bleHearingAidId)
    {
    }

    public BleHearingAidNotPairedException(string message, Exception innerException, string bleHearingAidId) : base(message, innerException, bleHearingAidId)
    {
    }
}
