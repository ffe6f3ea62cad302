namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// The device disconnected while an answer was awaited.
    /// </summary>
    public class DisconnectedWhileAwaitingFapiResponseException : FapiException
    {
        /// <summary>
        /// The failure.
        /// </summary>
        public DisconnectedWhileAwaitingFapiResponseException() : base("The device disconnected while a FAPI response was awaited.")
        {
        }
    }
}
