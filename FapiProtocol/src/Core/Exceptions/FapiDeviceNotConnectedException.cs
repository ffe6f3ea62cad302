namespace FapiProtocol.Core.Exceptions
{
    /// <summary>
    /// The device is not connected.
    /// </summary>
    public class FapiDeviceNotConnectedException : FapiException
    {
        /// <summary>
        /// The failure.
        /// </summary>
        public FapiDeviceNotConnectedException() : base("The FAPI device is not connected.")
        {
        }
    }
}
