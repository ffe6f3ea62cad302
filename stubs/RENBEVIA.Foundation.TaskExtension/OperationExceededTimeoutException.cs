// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.TaskExtension (not served by any registry).
namespace RENBEVIA.Foundation.TaskExtension
{
    /// <summary>
    /// Thrown when an operation on a device did not complete in time.
    /// </summary>
    public class OperationExceededTimeoutException : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public OperationExceededTimeoutException(string message)
            : base(message)
        {
        }
    }
}
