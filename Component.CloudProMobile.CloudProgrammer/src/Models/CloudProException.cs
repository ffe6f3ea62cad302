using System;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace Component.CloudProMobile.CloudProgrammer.Models
{
    /// <summary>
    /// CloudPro-specific exception class.
    /// </summary>
    internal class CloudProException : Exception
    {
        /// <summary>
        /// Instantiate CloudProException.
        /// </summary>
        public CloudProException(CloudProErrorCode errorCode, string? message = null, Exception? innerEx = null) : base(message, innerEx)
        {
            // The error code is fixed at construction, while Side is settable and can be assigned
            // after the exception is created.
            ErrorCode = errorCode;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // The text includes Side and Message but not ErrorCode or the inner exception.
            return $"Error while executing command for side '{Side}'. Message: {Message}";
        }

        /// <summary>
        /// CloudPro error code.
        /// </summary>
        public CloudProErrorCode ErrorCode { get; }

        /// <summary>
        /// BrexMobile side.
        /// </summary>
        public Side Side { get; set; }
    }
}
