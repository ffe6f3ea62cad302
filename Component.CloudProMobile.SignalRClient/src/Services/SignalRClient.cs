/*
 * Keeps one SignalR hub connection and reports a start as successful only when the hub answers
 * with "AckRegister" before a timeout. Start builds a wrapper through the factory, adds auth and
 * tracing headers, hooks the state and error handlers, then awaits a TaskCompletionSource.
 * OnAckRegister completes it with true, and the timeout or a failure completes it with false. On a
 * fresh Connected state, OnHubStateChanged registers the ack handler, runs the caller's
 * subscription action and calls "RegisterClientWithNotification". On Disconnected it waits
 * SignalRReconnectTimeout and calls Start again, unless auto reconnect is off from the settings or
 * from an Unauthorized response. The delayed callback countdown begins on Connected, is extended
 * by each ack, and is cancelled on Disconnected and in Stop.
 */
using Component.CloudProMobile.SignalRClient.Contracts;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Component.CloudProMobile.SignalRClient.Services
{
    public class SignalRClient : ISignalRClient
    {
        /// <summary>
        /// Key of the log property that carries the exception's type name.
        /// </summary>
        public const string ExceptionKey = "Handled Exception type";
        
        /// <summary>
        /// Replaced on each Start. Only the first TrySetResult counts, so whichever comes first of
        /// the ack (true), the timeout (false) or a failure (false) decides the awaited result.
        /// </summary>
        private TaskCompletionSource<bool> _registeredToHubTsc;
        private IHubConnectionWrapper _hubWrapper;
        private IHubProxy _hubProxy;
        private readonly ILogger<SignalRClient> _logger;
        private readonly IHubConnectionWrapperFactory _hubConnectionWrapperFactory;
        private SignalRClientSettings _settings;
        /// <summary>
        /// Copied from the settings on each Start and cleared when the hub returns 401. It is read
        /// after the reconnect delay, so a 401 reported during that delay still stops the
        /// reconnect.
        /// </summary>
        private bool _autoReconnectEnabled;
        private Action _subscribeToHubInvocations;
        /// <summary>
        /// True once Start has run. A later Start first tears down the old wrapper, so the old
        /// wrapper's events no longer reach this instance.
        /// </summary>
        private bool _initialized;
        private readonly IDelayedCallback _delayedCallback;
        
        public SignalRClient(IHubConnectionWrapperFactory hubConnectionWrapperFactory, ILogger<SignalRClient> logger, IDelayedCallback delayedCallback)
        {
            _hubConnectionWrapperFactory = hubConnectionWrapperFactory;
            _logger = logger;
            _delayedCallback = delayedCallback;
        }

        public async Task<bool> Start(SignalRClientSettings settings, Action subscribeToHubInvokations)
        {
            LogAndPopulate(LogLevel.Information, "START");
            try
            {
                if (_initialized)
                {
                    PrepareNewHubConnection();
                }
                _initialized = true;
                _subscribeToHubInvocations = subscribeToHubInvokations;
                _settings = settings;
                _autoReconnectEnabled = settings.AutoReconnectEnbaled;
                _registeredToHubTsc = new TaskCompletionSource<bool>();
                _hubWrapper = _hubConnectionWrapperFactory.CreateHubConnectionWrapper(settings.Url);
                _hubWrapper.AddHeader("Authorization", $"Bearer {settings.ConnectionToken}");
                _hubWrapper.AddHeader("request-id", settings.RequestId);
                _hubWrapper.AddHeader("Correlation-Context", settings.CorrelationContext);
                _hubWrapper.AddHeader("traceparent", settings.TraceParent);
                _hubWrapper.AddHeader("tracestate", settings.TraceState);
                _hubWrapper.HubConnectionDeadlockErrorTimeout = TimeSpan.FromMilliseconds(settings.HubConnectionDeadlockErrorTimeout);
                // The handlers are subscribed before _hubWrapper.Start, so the Connected
                // transition is seen and triggers hub registration.
                _hubWrapper.SubscribeToStateChanged(OnHubStateChanged);
                _hubWrapper.SubscribeToError(OnHubError);
                // Handlers from RegisterOnHubInvokation attach to this proxy, and a new one is
                // made per Start. This is why the subscription action is run again on each fresh
                // connection.
                _hubProxy = _hubWrapper.CreateHubProxy(_settings.HubName);
                // SignalRHubConnectionTimeout is in milliseconds. When it elapses without an ack,
                // the wait below ends with false and does not throw. The source is disposed however
                // this attempt ends, so its timer cannot complete a later attempt's wait.
                using CancellationTokenSource connectCancelToken = new CancellationTokenSource(settings.SignalRHubConnectionTimeout);
                // The callback sets false only if the task is still pending, so an ack that
                // arrives first keeps its true result.
                connectCancelToken.Token.Register(() =>
                {
                    if (!_registeredToHubTsc.Task.IsCompleted) _registeredToHubTsc.TrySetResult(false);
                });
                await _hubWrapper.Start();
                // The result comes from the registration handshake, not from the wrapper's Start.
                // For example, a connection that opens but gets no ack within the timeout returns
                // false.
                var result = await _registeredToHubTsc.Task;
                LogAndPopulate(LogLevel.Information, "END", new Dictionary<string, string> { { "Result", result.ToString() } });
                return result;
            }
            catch (Exception e)
            {
                // A 401 response disables auto reconnect, so a later Disconnected event will not
                // retry with the same rejected token. Any other error keeps the current reconnect
                // setting.
                if ((e is HttpClientException exception) && exception.Response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    LogAndPopulate(LogLevel.Error, $"Could not authorize against hub. Token is invalid or expired. Disabling auto reconnection. Exception: {exception}");
                    _autoReconnectEnabled = false;
                }
                else
                {
                    LogAndPopulate(LogLevel.Error, $"Could not init connection. Exception: {e}");
                }

                // Marks this attempt as failed. A late ack then cannot turn it into success.
                _registeredToHubTsc.TrySetResult(false);
                LogAndPopulate(LogLevel.Information, "END", new Dictionary<string, string> { { "Result", "False" } });
                return false;
            }
        }

        
        /// <summary>
        /// Unsubscribes before stopping, so the Disconnected state caused by Stop does not schedule
        /// a reconnect. Errors are logged, not thrown. When an error occurs, the countdown is not
        /// cancelled.
        /// </summary>
        public Task Stop()
        {
            LogAndPopulate(LogLevel.Information, "START");
            
            try
            {
                _hubWrapper.UnsubscribeFromStateChanged(OnHubStateChanged);
                _hubWrapper.UnsubscribeFromError(OnHubError);
                _hubWrapper.Stop();
            }
            catch (Exception e)
            {
                LogAndPopulate(LogLevel.Error, $"Error during Cleanup. Exception: {e}", new Dictionary<string, string> { { ExceptionKey, e.GetType().ToString() } });
                return Task.CompletedTask;
            }

            // Waits for the cancellation, with 2000 passed in the interface's unit. A false result
            // is only logged.
            if (!_delayedCallback.BlockingTryCancelCountDown(2000))
            {
                LogAndPopulate(LogLevel.Error, "delayed callback countdown could not be aborted!");
            }
            LogAndPopulate(LogLevel.Information, "END");
            return Task.CompletedTask;
        }
        /// <summary>
        /// Goes through InternalCallHub, which logs and rethrows any proxy exception.
        /// </summary>
        public void Invoke(string methodName, object arg1, object arg2) => InternalCallHub(methodName, arg1, arg2);
        public void Invoke(string methodName, object arg1, object arg2, object arg3) => InternalCallHub(methodName, arg1, arg2, arg3);

        public void RegisterOnHubInvokation<T1, T2>(string methodName, Action<T1, T2> hubInvokationCallback) =>  _hubProxy.On(methodName, hubInvokationCallback);
     
        public void RegisterOnHubInvokation<T1>(string methodName, Action<T1> hubInvokationCallback) => _hubProxy.On(methodName, hubInvokationCallback);
        
        private void OnHubError(Exception ex)
        {
            // Only an AggregateException wrapping a 401 HttpClientException disables reconnect. A
            // bare HttpClientException, even a 401, falls through to the generic log.
            var aggregateException = ex as AggregateException;
            if ((aggregateException?.InnerException is HttpClientException exception) && exception.Response.StatusCode == HttpStatusCode.Unauthorized)
            {
                LogAndPopulate(LogLevel.Error, $"Could not authorize against hub. Token is invalid or expired. Disabling auto reconnection. Exception: {exception}");
                _autoReconnectEnabled = false;
            }
            else
            {
                LogAndPopulate(LogLevel.Error, $"SignalR Hub Error. Exception: {ex}", new Dictionary<string, string> { { ExceptionKey, ex.GetType().ToString() } });
            }
        }

        private async void OnHubStateChanged(StateChange obj)
        {
            LogAndPopulate(LogLevel.Information, $"Hub State changed from {obj.OldState} to {obj.NewState}", new Dictionary<string, string> { { "SignalRAutoReconnectEnabled", _autoReconnectEnabled.ToString() } });

            if (obj.NewState == ConnectionState.Connected)
            {
                _delayedCallback.BeginCountdown();
                // Reconnecting to Connected keeps the same proxy and its handlers, so only the
                // countdown restarts and registration is not repeated.
                if(obj.OldState == ConnectionState.Reconnecting)
                {
                    return;
                }
                RegisterOnHubInvokation<string>("AckRegister", OnAckRegister);
                _subscribeToHubInvocations();
                InternalCallHub("RegisterClientWithNotification", _settings.HcpConnexxId, _settings.PatientAppId);
            }
            else if (obj.NewState == ConnectionState.Disconnected)
            {
                // The countdown is cancelled before the reconnect delay, so it does not fire while
                // the connection is down.
                if (!_delayedCallback.BlockingTryCancelCountDown(2000))
                {
                    LogAndPopulate(LogLevel.Error, "delayed callback countdown could not be aborted!");
                }
                await Task.Delay(_settings.SignalRReconnectTimeout);
                if (!_autoReconnectEnabled)
                {
                    LogAndPopulate(LogLevel.Error, "Auto reconnect is disabled! Aborting reconnection...");
                    return;
                }

                // Clears _initialized, so the following Start does not run this teardown again.
                PrepareNewHubConnection();
                await Start(_settings, _subscribeToHubInvocations);
            }
        }

        /// <summary>
        /// Detaches the handlers before stopping, so the old wrapper's state and error events
        /// cannot start a second reconnect loop.
        /// </summary>
        private void PrepareNewHubConnection()
        {
            _hubWrapper.UnsubscribeFromStateChanged(OnHubStateChanged);
            _hubWrapper.UnsubscribeFromError(OnHubError);
            _hubProxy = null;
            _hubWrapper?.Stop();
            _hubWrapper = null;
            _initialized = false;
        }
        
        private void InternalCallHub(string methodName, params object[] arguments)
        {
            try
            {
                // The call is not awaited. Only exceptions thrown synchronously by Invoke are
                // caught, logged with their type and rethrown.
                _hubProxy.Invoke(methodName, arguments);
            }
            catch (Exception e)
            {
                LogAndPopulate(LogLevel.Error, $"Hub Proxy Error. Exception: {e}", new Dictionary<string, string> { { ExceptionKey, e.GetType().ToString() } });
                throw;
            }
        }

        private void OnAckRegister(string text)
        {
            LogAndPopulate(LogLevel.Information, "START");
            // Each ack extends the countdown that began on Connected.
            _delayedCallback.ExtendCountdown();
            // If the timeout has already set false, this has no effect and Start still returns
            // false.
            _registeredToHubTsc?.TrySetResult(true);
            LogAndPopulate(LogLevel.Information, "END", new Dictionary<string, string> { { "text", text } });
        }

        private void LogAndPopulate(LogLevel logLevel, string message, IDictionary<string, string> properties = null, [CallerMemberName] string caller = null)
        {
            // Stays null when no properties are given, so the log then records an empty Properties
            // value.
            string encodedProperties = null;
            if (properties != null)
            {
                encodedProperties = System.Text.Json.JsonSerializer.Serialize(properties);
            }

            // CallerMemberName fills caller, so each START and END entry carries the calling
            // method's name, for example "Start" or "OnAckRegister".
            _logger.Log(logLevel, "Caller: {Caller}; Message: {Message}; Properties: {Properties}", caller, message, encodedProperties);
        }
    }
}
