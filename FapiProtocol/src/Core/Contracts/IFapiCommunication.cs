using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiProtocol.Core.Models;

namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// A FAPI connection to one hearing instrument: session, service discovery, authentication and requests.
    /// </summary>
    public interface IFapiCommunication
    {
        /// <summary>
        /// Raised when the device's transaction counter changes.
        /// </summary>
        event EventHandler<TransactionCounterChangedArgs> TransactionCounterChanged;

        /// <summary>
        /// Whether the link is up, authenticated and its services are discovered.
        /// </summary>
        bool ConnectionActive { get; }

        /// <summary>
        /// The services the device offers; null or empty until discovered.
        /// </summary>
        IEnumerable<IFapiContract> DiscoveredFapiContracts { get; }

        /// <summary>
        /// Opens the connection: session, discovery and authentication; true on success.
        /// </summary>
        Task<bool> OpenConnectionAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Opens only the session; true on success.
        /// </summary>
        Task<bool> OpenSessionAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Closes the connection; true on success.
        /// </summary>
        Task<bool> CloseConnectionAsync(CancellationToken cancellationToken);

        /// <summary>
        /// The device's transaction counter; -1 when it cannot be read.
        /// </summary>
        Task<int> GetTransactionCounterAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Authenticates the connection; true on success.
        /// </summary>
        Task<bool> AuthenticateAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Sends raw FAPI bytes and returns the device's answer; null when sending failed.
        /// </summary>
        Task<byte[]> SendRequestAsync(byte[] data, int responseLength, CancellationToken cancellationToken);

        /// <summary>
        /// Sends a FAPI request and fills its answers in; true on success.
        /// </summary>
        Task<bool> SendRequestAsync(FapiRequest fapiRequest, CancellationToken cancellationToken);
    }
}
