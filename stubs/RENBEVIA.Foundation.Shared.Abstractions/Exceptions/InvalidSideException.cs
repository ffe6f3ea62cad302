// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Shared.Abstractions.Exceptions
{
    /// <summary>
    /// Thrown when a side cannot be used for the requested operation.
    /// </summary>
    public class InvalidSideException : Exception
    {
        /// <summary>
        /// The side that was refused.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// Creates the exception for the refused side.
        /// </summary>
        public InvalidSideException(Side side)
            : base($"Invalid side: {side}")
        {
            Side = side;
        }
    }
}
