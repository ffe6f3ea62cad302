namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// The link that carries FAPI packets to one hearing instrument and its answers back.
    /// </summary>
    public interface IFapiMessenger
    {
        /// <summary>
        /// Raised when the link to the device is lost.
        /// </summary>
        event EventHandler<bool> DeviceDisconnected;

        /// <summary>
        /// Whether the link to the device is up.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// The most bytes one packet may carry.
        /// </summary>
        int MaximumPackageLength { get; }

        /// <summary>
        /// Writes one packet; true once it is sent. Answers arrive through the handler given to <see cref="StartUpdatesAsync"/>.
        /// </summary>
        Task<bool> SendRequestAsync(byte[] data, int responseLength, CancellationToken cancellationToken);

        /// <summary>
        /// Hands every packet the device sends to the handler from now on; true on success.
        /// </summary>
        Task<bool> StartUpdatesAsync(EventHandler<byte[]> handler, CancellationToken cancellationToken);

        /// <summary>
        /// Stops handing packets to the handler; true on success.
        /// </summary>
        Task<bool> StopUpdatesAsync(EventHandler<byte[]> handler, CancellationToken cancellationToken);
    }
}
