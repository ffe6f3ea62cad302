namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// The FAPI authentication failed.
    /// </summary>
    public class FapiAuthenticationException : FapiException
    {
        /// <summary>
        /// A failure with its message.
        /// </summary>
        public FapiAuthenticationException(string message) : base(message)
        {
        }
    }
}
