// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// FAPI access to the hearing instruments.
    /// </summary>
    public interface IFapiExtension : IExtension
    {
        /// <summary>
        /// FAPI contracts of one side.
        /// </summary>
        ValueTask<IEnumerable<IFapiContract>> GetContractsAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Transaction counter of one side.
        /// </summary>
        Task<int> GetTransactionCounterAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Raised when a transaction counter changes.
        /// </summary>
        event EventHandler<TransactionCounterChangedArgs> TransactionCounterChanged;

        /// <summary>
        /// Whether FAPI is supported on one side.
        /// </summary>
        bool IsSupported(Side side);

        /// <summary>
        /// Writes a FAPI request to one side; true on success.
        /// </summary>
        Task<bool> WriteDataAsync(Side side, FapiRequest fapiRequest, CancellationToken cancellationToken = default);
    }
}
