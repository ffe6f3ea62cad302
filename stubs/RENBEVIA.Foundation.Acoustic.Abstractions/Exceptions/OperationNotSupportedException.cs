// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
using RENBEVIA.Foundation.General;

namespace RENBEVIA.Foundation.Acoustic.Abstractions.Exceptions
{
    /// <summary>
    /// The hearing instrument does not support the requested operation.
    /// </summary>
    public class OperationNotSupportedException : AppBaseException
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public OperationNotSupportedException(string message)
            : base(message)
        {
        }
    }
}
