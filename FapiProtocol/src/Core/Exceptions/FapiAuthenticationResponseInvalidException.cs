namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// The device's answer to the authentication request cannot be used.
    /// </summary>
    public class FapiAuthenticationResponseInvalidException : FapiException
    {
        /// <summary>
        /// A failure with its message.
        /// </summary>
        public FapiAuthenticationResponseInvalidException(string message) : base(message)
        {
        }
    }
}
