/*
 * Abstract base for hearing-aid exceptions that carries the identifier of the affected aid along
 * with the usual message and inner exception. Subclasses must use one of the three protected
 * constructors, and each of them stores the identifier.
 */
using System;

namespace Component.CloudProMobile.BleHearingAidAccess.Exceptions;

public abstract class BleHearingAidException : Exception
{
    public string BleHearingAidId { get; private set; }

    protected BleHearingAidException(string bleHearingAidId)
    {
        BleHearingAidId = bleHearingAidId;
    }

    protected BleHearingAidException(string message, string bleHearingAidId)
        : base(message)
    {
        BleHearingAidId = bleHearingAidId;
    }

    protected BleHearingAidException(string message, Exception innerException, string bleHearingAidId)
        : base(message, innerException)
    {
        BleHearingAidId = bleHearingAidId;
    }
}
