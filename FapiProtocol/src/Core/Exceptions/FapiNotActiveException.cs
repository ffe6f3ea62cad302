namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// No FAPI session has been started.
    /// </summary>
    public class FapiNotActiveException : FapiException
    {
        /// <summary>
        /// The failure.
        /// </summary>
        public FapiNotActiveException() : base("No FAPI session is active.")
        {
        }
    }
}
