namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// The device did not answer a request in time.
    /// </summary>
    public class NoFapiResponseReceivedException : FapiException
    {
        /// <summary>
        /// A failure with its message.
        /// </summary>
        public NoFapiResponseReceivedException(string message) : base(message)
        {
        }
    }
}
