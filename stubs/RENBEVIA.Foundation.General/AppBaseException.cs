// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.General (not served by any registry).
namespace RENBEVIA.Foundation.General
{
    /// <summary>
    /// Base of the app's own errors.
    /// </summary>
    public class AppBaseException : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public AppBaseException(string message)
            : base(message)
        {
        }
    }
}
