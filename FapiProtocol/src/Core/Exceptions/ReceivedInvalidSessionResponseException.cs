namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// The device answered that the session is no longer valid.
    /// </summary>
    public class ReceivedInvalidSessionResponseException : FapiException
    {
        /// <summary>
        /// The failure.
        /// </summary>
        public ReceivedInvalidSessionResponseException() : base("The device answered that the FAPI session token is invalid.")
        {
        }
    }
}
