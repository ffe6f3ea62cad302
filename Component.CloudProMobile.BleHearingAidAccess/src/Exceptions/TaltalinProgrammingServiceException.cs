/*
 * Exception that carries a CloudProErrorCode with its message and, optionally, the exception that
 * caused it. ErrorCode is set in either constructor and is read-only afterwards.
 */
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using System;

namespace Component.CloudProMobile.BleHearingAidAccess.Exceptions;

public class TaltalinProgrammingServiceException : Exception
{
    public TaltalinProgrammingServiceException(CloudProErrorCode errorCode, string message)
        : base(message)
    {
        ErrorCode = errorCode;
    }

    public TaltalinProgrammingServiceException(CloudProErrorCode errorCode, string message, Exception innerException)
        : base(message, innerException)
    {
        ErrorCode = errorCode;
    }

    public CloudProErrorCode ErrorCode { get; }
}
