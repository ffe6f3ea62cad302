/*
 * Stands in for the FAPI extension with fixed answers: no contracts, a transaction counter of
 * zero, support on every side, and writes that report success without storing or sending the
 * request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FapiProtocol.Core.Contracts;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    internal class FakeFapiExtension : IFapiExtension
    {
        public ValueTask<IEnumerable<IFapiContract>> GetContractsAsync(Side side, CancellationToken cancellationToken)
        {
            // Returns already-completed results, so awaiting callers continue synchronously and
            // get the same values for either side.
            return new ValueTask<IEnumerable<IFapiContract>>(Enumerable.Empty<IFapiContract>());
        }

        public Task<int> GetTransactionCounterAsync(Side side, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        public event System.EventHandler<TransactionCounterChangedArgs> TransactionCounterChanged;

        public bool IsSupported(Side side)
        {
            return true;
        }

        /// <summary>
        /// The request is ignored and true is returned, so every write appears successful to
        /// callers.
        /// </summary>
        public Task<bool> WriteDataAsync(Side side, FapiRequest fapiRequest, CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }
    }
}
