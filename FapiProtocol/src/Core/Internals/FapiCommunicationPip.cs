/*
 * Carries FAPI traffic over PIP on top of FapiCommunicationBase, sending only one FAPI payload at
 * a time. OpenConnectionAsync holds the session-start semaphore while it starts responses and,
 * unless already authenticated, discovers protocol version and service count, then contracts, then
 * authenticates; OpenSessionAsync only starts responses. SendRequestAsync runs under the FAPI
 * semaphore, appends an HMAC to the data and sends it. OnFapiResponseReceived completes the shared
 * _responseTcs, which SendRequestAsync replaces after every request. CloseConnectionAsync stops
 * responses and clears the session key, protocol version and discovered contracts.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Exceptions;
using FapiProtocol.Core.Internals.Accessory;
using FapiProtocol.Core.Internals.Optimization;
using FapiProtocol.Core.Models;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Logger;

namespace FapiProtocol.Core.Internals
{
    internal class FapiCommunicationPip : FapiCommunicationBase
    {
        /// <summary>
        /// Ten seconds by default; the setter lets callers change it per instance.
        /// </summary>
        protected internal override int SendTimeoutInMs { get; set; } = 10000;

        /// <summary>
        /// Every dependency goes straight to the base class; the tracker may be left null.
        /// </summary>
        public FapiCommunicationPip(
            IFapiAccessoryArgsFactory fapiAccessoryArgsFactory,
            IFapiMessenger fapiMessenger,
            IFapiSettingViewerFactory fapiSettingViewerFactory,
            IAppCenterTracker appCenterTracker = null)
            : base(fapiAccessoryArgsFactory, fapiMessenger, fapiSettingViewerFactory, appCenterTracker)
        {
        }

        protected override int MaxFapiPayloadFragmentation => 1; //ONLY SEND 1 FAPI PAYLOAD AT TIME

        /// <summary>
        /// Reports the messenger's own limit instead of a fixed size.
        /// </summary>
        internal override int MaximumPackageLength => _fapiMessenger.MaximumPackageLength;

        public override async Task<bool> CloseConnectionAsync(CancellationToken cancellationToken)
        {
            // Checked first, so a cancelled token throws even when the messenger is disconnected.
            cancellationToken.ThrowIfCancellationRequested();

            if (!_fapiMessenger.IsConnected)
            {
                throw new FapiDeviceNotConnectedException();
            }

            try
            {
                Log.Message($"[{_randomIdentifier}] Closing FAPI connection.", _fapiMessenger.ToString());

                // If stopping responses throws, the session state below is not reset.
                await StopFapiResponses(cancellationToken);

                _sharedSessionKey = null;
                _protocolVersion = 0;
                _cachedDiscoveredFapiContracts = DiscoveredFapiContracts = Enumerable.Empty<IFapiContract>();

                Log.Message($"[{_randomIdentifier}] Closed FAPI connection.", _fapiMessenger.ToString());
                return true;
            }
            catch (FapiException e)
            {
                Log.Exception(e, null, LogChannels.Default, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                throw;
            }
            catch (Exception e)
            {
                Log.Exception(e, null, LogChannels.Default, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                return false;
            }
        }

        /// <summary>
        /// Each data set becomes one FapiFraming of its FapiRequestData items, and the sets are
        /// sent in order. Sending stops at the first failed set. For example, with sets A, B and C
        /// where B fails, C is never sent and CloseSessionOnFailure gets false. The result is true
        /// only if every set was sent and CloseSessionOnFailure also returns true.
        /// </summary>
        protected override async Task<bool> ChopAndSendFapiRequestsAsync(FapiRequest fapiRequest, CancellationToken cancellationToken)
        {
            var success = true;
            // ToList takes a snapshot of the values before the loop starts awaiting.
            foreach (var fapiDataSet in fapiRequest.Data.Values.ToList())
            {
                cancellationToken.ThrowIfCancellationRequested();
                var fapiFraming = new FapiFraming(fapiDataSet.Data.OfType<FapiRequestData>().ToArray());
                var currentSuccess = success;
                success = currentSuccess & await SendFapiFrames(fapiFraming, cancellationToken);
                if (!success)
                {
                    Log.Error($"[{_randomIdentifier}] Sending FAPI Frame failed. Ignoring further frames.", _fapiMessenger.ToString());
                    break;
                }
            }

            var fapiRequestSuccessfullySent = success;
            // The non-short-circuit & makes sure CloseSessionOnFailure is awaited after both
            // success and failure.
            success = fapiRequestSuccessfullySent & await CloseSessionOnFailure(fapiRequest, success);

            return success;
        }

        public override Task<int> GetTransactionCounterAsync(CancellationToken cancellationToken)
        {
            // PIP always refuses this call; callers must not depend on a transaction counter here.
            throw new NotSupportedException("Getting the TransactionCounter via PIP is not supported!");
        }

        public override async Task<bool> OpenConnectionAsync(CancellationToken cancellationToken)
        {
            // Fast path that returns before taking the semaphore.
            if (ConnectionActive)
            {
                Log.Message($"[{_randomIdentifier}] FAPI Session was already active when calling {nameof(OpenConnectionAsync)}", _fapiMessenger.ToString());
                return true;
            }

            // Concurrent open calls wait here; the finally block releases the semaphore on every
            // path inside the try.
            await WaitSessionStartSemaphore(cancellationToken, nameof(OpenConnectionAsync));

            try
            {
                if (!await StartFapiResponses(cancellationToken))
                {
                    return false;
                }

                // An authenticated session skips discovery and authentication.
                if (IsAuthenticated())
                {
                    return true;
                }

                Log.Message($"[{_randomIdentifier}] Opening FAPI Connection.", _fapiMessenger.ToString());

                // The order matters: version and service count, then contracts, then
                // authentication. The first step that fails returns false.
                if (!await DiscoverProtocolVersionAndServiceCount(cancellationToken))
                {
                    Log.Message($"[{_randomIdentifier}] Discovering protocol version and service count failed.", _fapiMessenger.ToString());
                    return false;
                }

                if (!await DiscoverContracts(cancellationToken))
                {
                    Log.Message($"[{_randomIdentifier}] Discovering contracts failed.", _fapiMessenger.ToString());
                    return false;
                }

                if (!await AuthenticateAsync(cancellationToken))
                {
                    Log.Message($"[{_randomIdentifier}] Authentication failed.", _fapiMessenger.ToString());
                    return false;
                }

                Log.Message($"[{_randomIdentifier}] Opened FAPI Connection.", _fapiMessenger.ToString());
                return true;
            }
            catch (Exception e)
            {
                Log.Exception(e, null, LogChannels.Default, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                return false;
            }
            finally
            {
                ReleaseSessionStartSemaphore(nameof(OpenConnectionAsync));
            }
        }

        /// <summary>
        /// Starts responses only, without discovery or authentication.
        /// </summary>
        public override async Task<bool> OpenSessionAsync(CancellationToken cancellationToken)
        {
            if (ConnectionActive)
            {
                Log.Message($"[{_randomIdentifier}] FAPI Session was already active when calling {nameof(OpenSessionAsync)}", _fapiMessenger.ToString());
                return true;
            }

            await WaitSessionStartSemaphore(cancellationToken, nameof(OpenSessionAsync));

            try
            {
                return await StartFapiResponses(cancellationToken);
            }
            catch (Exception e)
            {
                Log.Exception(e, null, LogChannels.Default, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                return false;
            }
            finally
            {
                ReleaseSessionStartSemaphore(nameof(OpenSessionAsync));
            }
        }

        public override async Task<byte[]> SendRequestAsync(byte[] data, int responseLength, CancellationToken cancellationToken)
        {
            // Only one request at a time is in flight, so a single shared completion source is
            // enough.
            await WaitFapiSemaphore(cancellationToken, nameof(SendRequestAsync));

            try
            {
                // The HMAC covers the caller's data only and is appended after it. Exceptions are
                // not caught here and reach the caller.
                var hmac = CalculateHmac(data);
                var fapiPayload = AppendHmacToFapiPayload(data, hmac);
                return await SendFapiRequestAsync(fapiPayload, responseLength, cancellationToken);
            }
            finally
            {
                // A new completion source after every request, whether it passed or failed, and
                // before the semaphore lets the next request in, so it never sees an already
                // completed one.
                _responseTcs = new TaskCompletionSource<byte[]>();
                ReleaseFapiSemaphore(nameof(SendRequestAsync));
            }
        }

        public override event EventHandler<TransactionCounterChangedArgs> TransactionCounterChanged;

        protected override void OnFapiResponseReceived(object sender, byte[] fapiResponseData)
        {
            // TrySetResult keeps only the first response per completion source, so later ones are
            // dropped until SendRequestAsync replaces it. The null check skips the call when no
            // source exists.
            _responseTcs?.TrySetResult(fapiResponseData);
        }
    }
}
