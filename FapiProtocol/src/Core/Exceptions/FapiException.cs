namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// Base of the FAPI link's failures.
    /// </summary>
    public class FapiException : Exception
    {
        /// <summary>
        /// A failure with its message.
        /// </summary>
        public FapiException(string message) : base(message)
        {
        }
    }
}
