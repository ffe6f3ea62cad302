// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Exceptions
{
    /// <summary>
    /// Thrown when there is no hearing system, or it lacks the requested feature.
    /// </summary>
    public class InvalidHearingSystemException : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public InvalidHearingSystemException()
            : base("Invalid hearing system")
        {
        }
    }
}
