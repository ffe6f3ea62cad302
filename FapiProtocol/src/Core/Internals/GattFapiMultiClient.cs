/*
 * Runs a token-based FAPI session for one of several clients sharing a device link. A start
 * request carries RandomId, and the device's session-started reply echoes it and assigns the
 * one-byte token that later programming requests and replies carry. Incoming messages are
 * dispatched on their first byte, and replies with another client's token are dropped, while the
 * transaction counter in every programming reply is tracked and announced. The open methods
 * serialize on the base class's session-start semaphore and run these steps in order: start
 * responses, probe an existing session, open, discover, and in OpenConnectionAsync authenticate.
 * Outgoing payloads get an HMAC and are split into one fragment plus a final request when too
 * long, and a reply fragment is held until the final reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Exceptions;
using FapiProtocol.Core.Internals.Accessory;
using FapiProtocol.Core.Internals.Functions;
using FapiProtocol.Core.Internals.Optimization;
using FapiProtocol.Core.Internals.Request;
using FapiProtocol.Core.Models;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.TaskExtension;

namespace FapiProtocol.Core.Internals
{
    internal class GattFapiMultiClient : FapiCommunicationBase
    {
        /// <summary>
        /// Guards _fapiResponseFragment between the fragment handler that stores it and the
        /// final-reply handler that consumes and clears it; both take it synchronously with Wait
        /// because they run inside the receive callback.
        /// </summary>
        private readonly SemaphoreSlim _fragmentSemaphoreSlim = new(1, 1);
        /// <summary>
        /// True only while IsSessionStillActiveAsync is probing; the invalid-token, closed and
        /// expired handlers then skip their background reopen, because the probing open flow
        /// reopens by itself.
        /// </summary>
        private bool _isCheckingActiveState;
        /// <summary>
        /// Payload of the last ProgrammingResponseFrag, without its 4-byte header; empty when no
        /// fragment is pending.
        /// </summary>
        private byte[] _fapiResponseFragment = Array.Empty<byte>();
        /// <summary>
        /// Set by CloseConnectionAsync for the length of the close so that a SessionClosed reply
        /// counts as requested: it completes the pending response instead of starting a reopen.
        /// </summary>
        private bool _sessionClosedRequested;
        /// <summary>
        /// Set only by a valid SessionStarted reply and cleared by the invalid-token, closed and
        /// expired handlers; CheckReceivedToken also requires it, so while false every
        /// token-carrying reply is ignored.
        /// </summary>
        private bool _sessionInitiated;
        /// <summary>
        /// Replaced by each SendOpenRequestAsync call; resolved true by the session-started
        /// handler, false on disconnect, or cancelled through the caller's token. It stays null
        /// until the first open request, which is why OnDeviceDisconnected uses ?. on it.
        /// </summary>
        private TaskCompletionSource<bool> _sessionStartTcs = null!;
        /// <summary>
        /// Token byte the device assigned at session start; 0 after the session is cleared.
        /// </summary>
        private byte _sessionToken;

        /// <summary>
        /// Ten seconds, expressed in milliseconds.
        /// </summary>
        protected internal override int SendTimeoutInMs { get; set; } = 10000;

        public GattFapiMultiClient(IFapiAccessoryArgsFactory fapiAccessoryArgsFactory, IFapiSettingViewerFactory fapiSettingViewerFactory,
            IFapiMessenger fapiMessenger, byte[] randomId, IAppCenterTracker? appCenterTracker = null) : base(fapiAccessoryArgsFactory, fapiMessenger,
            fapiSettingViewerFactory, appCenterTracker)
        {
            RandomId = randomId;
        }

        /// <summary>
        /// Every frame starts with 4 header bytes: byte 0 is the ResponseCode, byte 1 the session
        /// token, and in programming replies bytes 2 and 3 hold the transaction counter.
        /// </summary>
        public int HeaderLength => 4;
        protected override int HmacLength => 4;
        protected override int MaxFapiPayloadFragmentation => 2;
        /// <summary>
        /// Payload room per frame once the header is taken off: a messenger limit of 20 bytes
        /// leaves 16.
        /// </summary>
        internal override int MaximumPackageLength => _fapiMessenger.MaximumPackageLength - HeaderLength;
        /// <summary>
        /// Its first four bytes are read as a uint and must match the four bytes after the header
        /// in the SessionStarted reply.
        /// </summary>
        protected byte[] RandomId { get; }

        /// <summary>
        /// Last counter read from a programming reply; GetTransactionCounterAsync returns it.
        /// </summary>
        public int TransactionCounter { get; set; }

        public override async Task<bool> CloseConnectionAsync(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (!_fapiMessenger.IsConnected)
            {
                throw new FapiDeviceNotConnectedException();
            }

            // Must be set before the close request goes out, because the SessionClosed reply may
            // be handled before SendCloseSessionRequest returns.
            _sessionClosedRequested = true;
            try
            {
                Log.Message($"[{_randomIdentifier}] Closing FAPI connection.", _fapiMessenger.ToString());
                // A close the device did not confirm leaves its session open, so the client keeps
                // its state and reports the failure.
                if (!await SendCloseSessionRequest(cancellationToken))
                {
                    return false;
                }

                // Local state is cleared only after the device confirmed the close, so a failed
                // close leaves key, version and contracts in place.
                await StopFapiResponses(cancellationToken);

                _sharedSessionKey = null;
                _protocolVersion = 0;
                _cachedDiscoveredFapiContracts = DiscoveredFapiContracts = Enumerable.Empty<IFapiContract>();
                Log.Message($"[{_randomIdentifier}] Closed FAPI connection.", _fapiMessenger.ToString());
                return true;
            }
            catch (FapiException e)
            {
                Log.Exception(e, null, 0, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                throw;
            }
            catch (Exception e)
            {
                Log.Exception(e, null, 0, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                return false;
            }
            finally
            {
                // Reset even if no SessionClosed reply arrived, so a later unsolicited close is
                // again treated as external and triggers a reopen.
                _sessionClosedRequested = false;
            }

        }

        protected override async Task<bool> ChopAndSendFapiRequestsAsync(FapiRequest fapiRequest, CancellationToken cancellationToken)
        {
            var success = true;
            // Flattens every data set of the request into one list of FapiRequestData items in
            // enumeration order; items of other types are skipped.
            var fapiDataSets = fapiRequest.Data.Select(d => d.Value);
            var requestData = new List<FapiRequestData>();

            foreach (var fapiDataSet in fapiDataSets)
            {
                requestData.AddRange(fapiDataSet.Data.OfType<FapiRequestData>());
            }

            cancellationToken.ThrowIfCancellationRequested();
            var fapiFraming = new FapiFraming(requestData);
            // Bitwise &= keeps the result false once any step failed, while CloseSessionOnFailure
            // is still always called and gets the send result.
            success &= await SendFapiFrames(fapiFraming, cancellationToken);
            success &= await CloseSessionOnFailure(fapiRequest, success);

            return success;
        }

        public override async Task<int> GetTransactionCounterAsync(CancellationToken cancellationToken)
        {
            // Shares the session-start semaphore with the open methods, so counter fetches and
            // session openings never run their steps at the same time.
            await WaitSessionStartSemaphore(cancellationToken, nameof(GetTransactionCounterAsync));

            try
            {
                Log.Message($"[{_randomIdentifier}] Fetching transaction counter", _fapiMessenger.ToString());
                // Here -1 means the counter could not be obtained; every failure path and every
                // exception returns it.
                if (!await StartFapiResponses(cancellationToken))
                {
                    Log.Warning($"[{_randomIdentifier}] Transaction Counter cannot be retrieved, starting FAPI responses failed.", _fapiMessenger.ToString());
                    return -1;
                }

                if (await CheckIfSessionIsActive(cancellationToken))
                {
                    // A live session already holds an up-to-date counter, read from its last
                    // programming reply.
                    return TransactionCounter;
                }

                // Unlike OpenConnectionAsync, this path opens and discovers but does not
                // authenticate.
                if (!await SendOpenRequestAsync(cancellationToken))
                {
                    Log.Warning($"[{_randomIdentifier}] Transaction Counter cannot be retrieved, opening session failed.", _fapiMessenger.ToString());
                    return -1;
                }

                if (!await DiscoverProtocolVersionAndServiceCount(cancellationToken))
                {
                    Log.Warning($"[{_randomIdentifier}] Transaction Counter cannot be retrieved, discovering protocol version and service count failed.",
                        _fapiMessenger.ToString());
                    return -1;
                }

                if (!await DiscoverContracts(cancellationToken))
                {
                    Log.Warning($"[{_randomIdentifier}] Transaction Counter cannot be retrieved, discovering contracts failed.", _fapiMessenger.ToString());
                    return -1;
                }

                Log.Message($"[{_randomIdentifier}] Returning transaction counter {TransactionCounter}", _fapiMessenger.ToString());
                return TransactionCounter;
            }
            catch (Exception e)
            {
                Log.Exception(e, null, 0, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                return -1;
            }
            finally
            {
                ReleaseSessionStartSemaphore(nameof(GetTransactionCounterAsync));
            }
        }

        public override async Task<bool> OpenConnectionAsync(CancellationToken cancellationToken)
        {
            // Runs before the active check, so service parameters are reset even when the method
            // returns early.
            InitFapiServiceParameters();

            // Checked before taking the semaphore, so an already active connection returns without
            // waiting behind another opener.
            if (ConnectionActive)
            {
                Log.Message($"[{_randomIdentifier}] FAPI Session was already active when calling OpenConnectionAsync", _fapiMessenger.ToString());
                return true;
            }

            await WaitSessionStartSemaphore(cancellationToken, nameof(OpenConnectionAsync));

            try
            {
                // The remaining steps depend on each other; the first failing one ends the call
                // with false and the later ones are skipped.
                if (!await StartFapiResponses(cancellationToken))
                {
                    return false;
                }

                // A session that is still live and authenticated is reused, and its cached
                // contracts are restored instead of being discovered again.
                if (await CheckIfSessionIsActive(cancellationToken))
                {
                    return true;
                }

                Log.Message($"[{_randomIdentifier}] Opening FAPI Connection.", _fapiMessenger.ToString());
                if (!await SendOpenRequestAsync(cancellationToken))
                {
                    Log.Message($"[{_randomIdentifier}] Sending opening request failed.", _fapiMessenger.ToString());
                    return false;
                }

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

                // Authentication is the last step and needs the contracts discovered just before.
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
                Log.Exception(e, null, 0, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                return false;
            }
            finally
            {
                ReleaseSessionStartSemaphore(nameof(OpenConnectionAsync));
            }
        }

        public override async Task<bool> OpenSessionAsync(CancellationToken cancellationToken)
        {
            // Opens only the session token: no discovery and no authentication follow.
            if (ConnectionActive)
            {
                Log.Message($"[{_randomIdentifier}] FAPI Session was already active when calling OpenSessionAsync", _fapiMessenger.ToString());
                return true;
            }

            await WaitSessionStartSemaphore(cancellationToken, nameof(OpenSessionAsync));

            try
            {
                if (!await StartFapiResponses(cancellationToken))
                {
                    return false;
                }

                if (await CheckIfSessionIsActive(cancellationToken))
                {
                    return true;
                }

                Log.Message($"[{_randomIdentifier}] Opening FAPI Session.", _fapiMessenger.ToString());
                if (await SendOpenRequestAsync(cancellationToken))
                {
                    return true;
                }

                Log.Message($"[{_randomIdentifier}] Sending opening session failed.", _fapiMessenger.ToString());
                return false;
            }
            catch (Exception e)
            {
                Log.Exception(e, null, 0, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
                return false;
            }
            finally
            {
                ReleaseSessionStartSemaphore(nameof(OpenSessionAsync));
            }
        }

        public override async Task<byte[]?> SendRequestAsync(byte[] data, int responseLength, CancellationToken cancellationToken)
        {
            if (!_sessionInitiated)
            {
                // A request needs a session token; callers must open a session first.
                throw new FapiNotActiveException();
            }

            await WaitFapiSemaphore(cancellationToken, nameof(SendRequestAsync));

            try
            {
                // The HMAC is computed over the plain payload and appended, so it counts toward
                // the package-size limit checked next.
                data = AppendHmacToFapiPayload(data, CalculateHmac(data));
                if (data.Length <= MaximumPackageLength)
                {
                    return await SendFapiRequestAsync(GetProgrammingRequest(data, _sessionToken), responseLength, cancellationToken);
                }

                // Payloads too long for one frame go out as one fragment of MaximumPackageLength
                // bytes plus a final request with the rest: with room for 16 bytes, a 26-byte
                // payload is sent as 16 bytes and then 10. data is shortened through ref to that
                // remainder.
                var fragment = GetProgrammingRequestFragment(ref data, _sessionToken);
                var sentSuccessfully = await SendFapiRequestFragmentAsync(fragment, cancellationToken);
                if (!sentSuccessfully)
                {
                    Log.Message($"[{_randomIdentifier}] SendFapiRequestFragmentAsync failed.", _fapiMessenger.ToString());
                    return null;
                }

                // Only the final request waits for a reply; the fragment's send result alone
                // decides whether to go on.
                return await SendFapiRequestAsync(GetProgrammingRequest(data, _sessionToken), responseLength, cancellationToken);
            }
            finally
            {
                // A completed TaskCompletionSource cannot be completed again, so a fresh one is
                // installed after every request, whether it returned data, returned null or threw,
                // for the response handlers to complete next.
                _responseTcs = new TaskCompletionSource<byte[]?>();
                ReleaseFapiSemaphore(nameof(SendRequestAsync));
            }
        }

        /// <summary>
        /// Raised from the receive path whenever a programming reply carries a different counter;
        /// handlers run fire-and-forget.
        /// </summary>
        public override event EventHandler<TransactionCounterChangedArgs>? TransactionCounterChanged;

        protected override bool GetConnectionActiveState()
        {
            // The connection counts as active only if the base state holds and this client also
            // has an initiated session.
            if (!base.GetConnectionActiveState())
            {
                return false;
            }

            if (!_sessionInitiated)
            {
                Log.Warning($"[{_randomIdentifier}] FAPI Session is not considered as active anymore, as session is not initiated.");
                return false;
            }

            return true;
        }

        protected override void OnDeviceDisconnected(object sender, bool e)
        {
            base.OnDeviceDisconnected(sender, e);
            // Ends a SendOpenRequestAsync still waiting for SessionStarted with false instead of
            // leaving it until cancellation.
            _sessionStartTcs?.TrySetResult(false);
        }

        protected override void OnFapiResponseReceived(object sender, byte[] fapiResponseData)
        {
            // EvaluateResponse reads byte 0 without checking, so empty data is dropped here.
            if (fapiResponseData == null || fapiResponseData.Length == 0)
                return;

            EvaluateResponse(fapiResponseData);
        }

        private async Task<bool> CheckIfSessionIsActive(CancellationToken cancellationToken)
        {
            if (!_sessionInitiated)
            {
                Log.Message($"[{_randomIdentifier}] Session is not active as session is not initiated.", _fapiMessenger.ToString());
                return false;
            }

            if (!IsAuthenticated())
            {
                Log.Message($"[{_randomIdentifier}] Session is not active as session is not authenticated.", _fapiMessenger.ToString());
                return false;
            }

            // The probe goes through SendRequestAsync, which waits on the FAPI semaphore, not the
            // session-start semaphore the callers hold.
            if (!await IsSessionStillActiveAsync(cancellationToken))
            {
                Log.Message($"[{_randomIdentifier}] FAPI session was not active. Restoring...", _fapiMessenger.ToString());
                // Clearing the key and cached contracts makes the callers run the full open,
                // discovery and authentication sequence again.
                _cachedDiscoveredFapiContracts = Enumerable.Empty<FapiContract>();
                _sharedSessionKey = null;
                return false;
            }

            Log.Message($"[{_randomIdentifier}] FAPI session was still active. No need to explicitly restore.", _fapiMessenger.ToString());
            DiscoveredFapiContracts = _cachedDiscoveredFapiContracts;
            return true;
        }

        private bool CheckReceivedRandomNumber(uint receivedRandomNumber)
        {
            // BitConverter reads both values with the same byte order, so this compares the raw
            // four bytes that were sent with the four that came back.
            var clientId = BitConverter.ToUInt32(RandomId, 0);
            if (receivedRandomNumber == clientId)
            {
                return true;
            }

            Log.Warning($"[{_randomIdentifier}] Unknown random number: {receivedRandomNumber}; expected: {clientId}.", _fapiMessenger.ToString());
            return false;
        }

        private bool CheckReceivedToken(byte receivedToken)
        {
            // Replies are filtered per client: a reply counts as ours only if its token matches
            // ours and our session is initiated.
            return receivedToken == _sessionToken && _sessionInitiated;
        }

        private void EvaluateInvalidSessionResponse(IReadOnlyList<byte> response)
        {
            if (response.Count < 2)
            {
                Log.Error($"Response has invalid length: {response.Count}", _fapiMessenger.ToString());
                return;
            }

            // Logged before the token check, so invalid-token replies meant for other clients are
            // logged too.
            Log.Warning($"[{_randomIdentifier}] Token {response[1]} is invalid", _fapiMessenger.ToString());
            if (!CheckReceivedToken(response[1]))
            {
                return;
            }

            _sessionInitiated = false;
            _sharedSessionKey = null;
            _sessionToken = 0;
            // Fails the request waiting for a reply with an exception instead of leaving it until
            // timeout.
            _responseTcs.TrySetException(new ReceivedInvalidSessionResponseException());

            if (_isCheckingActiveState)
            {
                return;
            }
            // Reopening runs in the background with no cancellation token; this callback must not
            // block on it.
            Task.Run(() => OpenConnectionAsync(default));
        }

        private void EvaluateProgrammingResponse(byte[] response)
        {
            if (response.Length < HeaderLength)
            {
                Log.Error($"Response has invalid length: {response.Length}", _fapiMessenger.ToString());
                return;
            }

            // Little-endian 16-bit counter: byte 2 is the low byte and byte 3 the high byte, so
            // 0x34 then 0x12 give 0x1234, which is 4660. It is read before the token check, so
            // replies addressed to other clients update it as well.
            var transactionCounter = (response[3] << 8) + response[2];
            if (TransactionCounter != transactionCounter)
            {
                Log.Message($"[{_randomIdentifier}] Transaction counter changed from {TransactionCounter} to {transactionCounter}", _fapiMessenger.ToString());
                TransactionCounter = transactionCounter;
                var handler = TransactionCounterChanged;
                handler?.InvokeAsFireAndForget(this, new TransactionCounterChangedArgs(TransactionCounter));
            }

            if (!CheckReceivedToken(response[1]))
            {
                Log.Warning($"[{_randomIdentifier}] FAPI response was for client with token {response[1]}.", _fapiMessenger.ToString());
                return;
            }

            _fragmentSemaphoreSlim.Wait();
            try
            {
                // The pending fragment comes first: a 16-byte stored fragment and a 10-byte reply
                // with a 6-byte payload give 22 bytes of response data.
                var responsePayload = new byte[response.Length - HeaderLength];
                Array.Copy(response, HeaderLength, responsePayload, 0, responsePayload.Length);
                var responseData = new byte[_fapiResponseFragment.Length + responsePayload.Length];
                Array.Copy(_fapiResponseFragment, 0, responseData, 0, _fapiResponseFragment.Length);
                Array.Copy(responsePayload, 0, responseData, _fapiResponseFragment.Length, responsePayload.Length);
                // Cleared so the next reply is not prefixed with this fragment again.
                _fapiResponseFragment = new byte[0];
                _responseTcs.TrySetResult(responseData);
            }
            finally
            {
                _fragmentSemaphoreSlim.Release();
            }
        }

        private void EvaluateProgrammingResponseFragment(byte[] response)
        {
            if (response.Length < HeaderLength)
            {
                Log.Error($"Response has invalid length: {response.Length}", _fapiMessenger.ToString());
                return;
            }

            if (!CheckReceivedToken(response[1]))
            {
                return;
            }

            _fragmentSemaphoreSlim.Wait();
            try
            {
                // Only the latest fragment is kept; a second fragment before the final reply
                // replaces the first.
                var responsePayload = new byte[response.Length - HeaderLength];
                Array.Copy(response, HeaderLength, responsePayload, 0, responsePayload.Length);
                _fapiResponseFragment = responsePayload;
            }
            finally
            {
                _fragmentSemaphoreSlim.Release();
            }
        }

        private void EvaluateResponse(byte[] response)
        {
            // Byte 0 selects the handler; each handler checks the length it needs before reading
            // further bytes.
            switch ((ResponseCode)response[0])
            {
                case ResponseCode.SessionStarted:
                    EvaluateSessionStartedResponse(response);
                    return;
                case ResponseCode.SessionClosed:
                    EvaluateSessionClosedResponse(response);
                    return;
                case ResponseCode.ProgrammingResponse:
                    EvaluateProgrammingResponse(response);
                    return;
                case ResponseCode.ErrorInvalidToken:
                    EvaluateInvalidSessionResponse(response);
                    return;
                case ResponseCode.SessionExpired:
                    EvaluateSessionExpiredResponse(response);
                    return;
                case ResponseCode.ProgrammingResponseFrag:
                    EvaluateProgrammingResponseFragment(response);
                    return;
            }
            Log.Warning($"[{_randomIdentifier}] Received unknown ResponseCode: {response[0]}", _fapiMessenger.ToString());
        }

        private void EvaluateSessionClosedResponse(IReadOnlyList<byte> response)
        {
            // Byte 1 holds the token, so at least two bytes are needed.
            if (response.Count < 2)
            {
                Log.Error($"Response has invalid length: {response.Count}", _fapiMessenger.ToString());
                return;
            }

            if (!CheckReceivedToken(response[1]))
            {
                return;
            }

            _sessionInitiated = false;
            _sharedSessionKey = null;
            _sessionToken = 0;

            // A close this client asked for completes the pending close request with an empty
            // array and does not reopen; the flag is cleared so the next close is judged anew.
            if (_sessionClosedRequested)
            {
                _sessionClosedRequested = false;
                Log.Message($"[{_randomIdentifier}] Session was closed successfully. ", _fapiMessenger.ToString());
                _responseTcs.TrySetResult(Array.Empty<byte>());
                return;
            }

            if (_isCheckingActiveState)
            {
                return;
            }
            Log.Warning($"[{_randomIdentifier}] Session closed from external source without our intention. Reopening!", _fapiMessenger.ToString());
            // A close nobody asked for starts a background reopen unless a liveness probe is
            // running.
            Task.Run(() => OpenConnectionAsync(default));
        }

        private void EvaluateSessionExpiredResponse(IReadOnlyList<byte> response)
        {
            if (response.Count < 2)
            {
                Log.Error($"Response has invalid length: {response.Count}", _fapiMessenger.ToString());
                return;
            }

            if (!CheckReceivedToken(response[1]))
            {
                return;
            }

            // Clears the same session state as an unrequested close; the pending response is not
            // completed here.
            _sessionInitiated = false;
            _sharedSessionKey = null;
            _sessionToken = 0;
            Log.Warning($"[{_randomIdentifier}] Session Expired. ", _fapiMessenger.ToString());
            if (_isCheckingActiveState)
            {
                return;
            }
            Task.Run(() => OpenConnectionAsync(default));
        }

        private void EvaluateSessionStartedResponse(byte[] response)
        {
            // Exactly 8 bytes: the 4-byte header followed by the 4-byte random number echoed from
            // RandomId.
            if (response.Length != 8)
            {
                Log.Error($"Response has invalid length: {response.Length}", _fapiMessenger.ToString());
                return;
            }

            // In a shared link every client sees every SessionStarted reply; only the echoed
            // random number tells which client it belongs to.
            if (!CheckReceivedRandomNumber(BitConverter.ToUInt32(response, HeaderLength)))
            {
                Log.Error($"[{_randomIdentifier}] Check for random number was not successful. ", _fapiMessenger.ToString());
                return;
            }

            // A repeated start reply must not replace the token of the session already running.
            if (_sessionInitiated)
            {
                Log.Warning($"[{_randomIdentifier}] We received a session start response for us, even though we already had it.",
                    _fapiMessenger.ToString());
                return;
            }

            _sessionToken = response[1];
            Log.Message($"[{_randomIdentifier}] Token is set to {_sessionToken:X} ", _fapiMessenger.ToString());
            _sessionInitiated = true;
            Log.Message($"[{_randomIdentifier}] Session started successfully. ", _fapiMessenger.ToString());
            // Both completions are needed: _sessionStartTcs ends the wait in SendOpenRequestAsync,
            // and _responseTcs receives an empty array as the start request's reply.
            _sessionStartTcs.TrySetResult(true);
            _responseTcs.TrySetResult(Array.Empty<byte>());
        }

        private static byte[] GetCloseSessionRequest(byte token)
        {
            return RequestHeaders.CloseSession(token).ToBytes();
        }

        private byte[] GetInitializeSessionRequest()
        {
            return RequestHeaders.StartSession(RandomId).ToBytes();
        }

        private static byte[] GetProgrammingRequest(byte[] payload, byte token)
        {
            return RequestHeaders.ProgrammingRequest(token, payload).ToBytes();
        }

        private byte[] GetProgrammingRequestFragment(ref byte[] payload, byte token)
        {
            // Needs payload longer than MaximumPackageLength; the remainder length would otherwise
            // be negative and the array allocation would throw. Callers check this first.
            var firstPartOfPayload = new byte[MaximumPackageLength];
            Array.Copy(payload, 0, firstPartOfPayload, 0, firstPartOfPayload.Length);
            var rest = new byte[payload.Length - firstPartOfPayload.Length];
            Array.Copy(payload, firstPartOfPayload.Length, rest, 0, rest.Length);
            payload = rest;

            return RequestHeaders.ProgrammingRequestFragment(token, firstPartOfPayload).ToBytes();
        }

        private async Task<bool> IsSessionStillActiveAsync(CancellationToken cancellationToken)
        {
            try
            {
                // While set, session-loss replies to the probe do not start a reopen of their own.
                _isCheckingActiveState = true;
                var fapiFunction = ProtocolFunction.ProtocolVersion();
                var version = await SendRequestAsync(fapiFunction.ToBytes(), fapiFunction.ResponseLength, cancellationToken);

                // Any non-empty reply to a protocol-version request proves the token is still
                // accepted; null, an empty array or any exception mean the session is gone.
                return version != null && version.Any();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                _isCheckingActiveState = false;
            }
        }

        private async Task<bool> SendCloseSessionRequest(CancellationToken cancellationToken)
        {
            const int responseLength = 8;
            try
            {
                // Without a session there is nothing to close, and this counts as success.
                if (!_sessionInitiated)
                {
                    Log.Message($"[{_randomIdentifier}] Do not have to close session as it is not initiated.", _fapiMessenger.ToString());
                    return true;
                }

                // Only a non-null reply counts as a confirmed close.
                var result = await SendFapiRequestAsync(GetCloseSessionRequest(_sessionToken), responseLength, cancellationToken) != null;
                Log.Message($"[{_randomIdentifier}] {(result ? "Session Close request was successful." : "Session Close request failed.")}",
                    _fapiMessenger.ToString());
                return result;
            }
            catch (Exception e)
            {
                Log.Exception(e, null, 0, "");
                return false;
            }
        }

        private async Task<bool> SendFapiRequestFragmentAsync(byte[] data, CancellationToken cancellationToken)
        {
            // A fragment asks the messenger for no response bytes; only the send result reports
            // success.
            const int responseLength = 0;
            return await _fapiMessenger.SendRequestAsync(data, responseLength, cancellationToken);
        }

        private async Task<bool> SendOpenRequestAsync(CancellationToken cancellationToken)
        {
            const int responseLength = 8;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // A session that is already initiated is kept and not restarted.
                if (_sessionInitiated)
                {
                    Log.Message($"[{_randomIdentifier}] Do not have to open session as it is already initiated.", _fapiMessenger.ToString());
                    return true;
                }

                // The new source is also stored in the field, where the session-started and
                // disconnect handlers can resolve it.
                var sessionStartTcs = new TaskCompletionSource<bool>(cancellationToken);
                _sessionStartTcs = sessionStartTcs;
                // Cancellation cancels the wait for SessionStarted; the await then throws and the
                // catch below turns it into false. The registration is disposed when the method
                // exits.
                using var cancellationRegistration = cancellationToken.Register(() => sessionStartTcs.TrySetCanceled());
                var result = await SendFapiRequestAsync(GetInitializeSessionRequest(), responseLength, cancellationToken) != null;
                Log.Message($"[{_randomIdentifier}] {(result ? "Session Open request was successful." : "Session Open request failed.")}",
                    _fapiMessenger.ToString());
                // Success needs both a reply to the start request and a true result from the
                // session-started handler; a disconnect resolves the wait with false.
                return result && await _sessionStartTcs.Task;
            }
            catch (Exception e)
            {
                Log.Exception(e, null, 0, "");
                return false;
            }
        }
    }
}
