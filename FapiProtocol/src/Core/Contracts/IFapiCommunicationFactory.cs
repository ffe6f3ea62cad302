namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// Creates FAPI connections over a messenger.
    /// </summary>
    public interface IFapiCommunicationFactory
    {
        /// <summary>
        /// A connection over Bluetooth GATT that shares the device with other clients; the 4-byte random id names this client.
        /// </summary>
        IFapiCommunication CreateGattClient(IFapiMessenger fapiMessenger, byte[] randomId);

        /// <summary>
        /// A connection over the PIP link.
        /// </summary>
        IFapiCommunication CreatePipClient(IFapiMessenger fapiMessenger);
    }
}
