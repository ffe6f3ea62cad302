/*
 * Opens a SignalR hub connection with a bearer token and sends the hub's RequestRemoteFitting
 * calls to a callback the caller supplies. Connect stores the identifier and the callback, builds
 * the connection and proxy, attaches state and error handlers, and then starts the connection. The
 * handler subscription is made later, in OnStateChanged, once the connection reaches Connected.
 * Disconnect detaches the handlers, stops the connection and drops it. Outcomes and state
 * transitions are logged through LogAndPopulate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Component.CloudProMobile.SignalRClient.Contracts;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Extensions.Logging;

namespace Component.CloudProMobile.SignalRClient.Services
{
    public class RFRequestTriggerService : IRFRequestTriggerService
    {
        public const string LogSuccess = "RF Trigger Connection established. Waiting for trigger signal.";
        public const string LogFail = "RF Trigger Connection start failed with status code: ";
        public const string LogStateChange = "Connection state changed to: ";

        private readonly IHubConnectionWrapperFactory _hubConnectionWrapperFactory;
        private readonly ILogger<RFRequestTriggerService> _logger;
        private Action<RemoteFittingRequest> _onRequestRemoteFitting;
        private IHubConnectionWrapper _hubConnection;
        private IHubProxy _hubProxy;
        /// <summary>
        /// Holds the registration from the last Connected transition; it is disposed before a new
        /// one is made, so reconnects do not stack handlers.
        /// </summary>
        private IDisposable _requestSubscription;
        private string _cxxIdentifier;

        public RFRequestTriggerService(
            IHubConnectionWrapperFactory hubConnectionWrapperFactory,
            ILogger<RFRequestTriggerService> logger)
        {
            _hubConnectionWrapperFactory = hubConnectionWrapperFactory;
            _logger = logger;
        }

        public async Task<bool> Connect(string cxxIdentifier, string url, string token, string hubName, Action<RemoteFittingRequest> OnRequestRemoteFitting)
        {
            _cxxIdentifier = cxxIdentifier;
            _onRequestRemoteFitting = OnRequestRemoteFitting;
            _hubConnection = _hubConnectionWrapperFactory.CreateHubConnectionWrapper(url);
            _hubConnection.AddHeader("Authorization", $"Bearer {token}");

            _hubProxy = _hubConnection.CreateHubProxy(hubName);
            // Subscribed before Start, so the Connected transition raised during the start
            // registers the RequestRemoteFitting handler.
            _hubConnection.StateChanged += OnStateChanged;
            _hubConnection.Error += OnError;

            try
            {
                // Only an HttpClientException is turned into false; any other exception from Start
                // reaches the caller.
                await _hubConnection.Start();
                LogAndPopulate(LogLevel.Information, LogSuccess);
            }
            catch (HttpClientException e)
            {
                var statusCode = e.Response.StatusCode;
                LogAndPopulate(LogLevel.Error, $"{LogFail}{statusCode}. Exception: {e};");
                return false;
            }

            return true;
        }

        public void Disconnect()
        {
            // The handlers come off before Stop, so the state changes caused by stopping are
            // neither logged nor acted on. Without an earlier Connect, each null-conditional call
            // is skipped.
            _hubConnection?.UnsubscribeFromStateChanged(OnStateChanged);
            _hubConnection?.UnsubscribeFromError(OnError);
            _hubProxy = null;
            _hubConnection?.Stop();
            _hubConnection = null;
        }

        private void OnStateChanged(StateChange stateChange)
        {
            LogAndPopulate(LogLevel.Information, $"{LogStateChange}{System.Text.Json.JsonSerializer.Serialize(stateChange)}");

            // The handler is registered on every transition to Connected, including reconnects,
            // replacing the one registered before.
            if (stateChange.NewState == ConnectionState.Connected && _onRequestRemoteFitting != null)
            {
                _requestSubscription?.Dispose();
                _requestSubscription = _hubProxy.On("RequestRemoteFitting", _onRequestRemoteFitting);

                if (!string.IsNullOrEmpty(_cxxIdentifier))
                {
                    // When the identifier is non-empty, the callback is also called once with null
                    // on each such transition, separately from any request the hub sends.
                    _onRequestRemoteFitting(null);
                }
            }
        }

        private void OnError(Exception e)
            => LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {e}");

        /// <summary>
        /// Properties, when given, are serialised to JSON; the caller's member name is filled in
        /// automatically.
        /// </summary>
        private void LogAndPopulate(LogLevel logLevel, string message, IDictionary<string, string> properties = null, [CallerMemberName] string caller = null)
        {
            string encodedProperties = null;
            if (properties != null)
            {
                encodedProperties = System.Text.Json.JsonSerializer.Serialize(properties);
            }
            _logger.Log(logLevel, "Caller: {Caller}; Message: {Message}; Properties: {Properties}", caller, message, encodedProperties);
        }
    }
}
