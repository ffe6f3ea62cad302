/*
 * Adapts a Microsoft.AspNet.SignalR.Client HubConnection to IHubConnectionWrapper by forwarding
 * every member to the wrapped connection, so callers can depend on the interface alone. The event
 * accessors and the Subscribe/Unsubscribe methods both attach to the same underlying events.
 */
using Microsoft.AspNet.SignalR.Client;
using System;
using System.Threading.Tasks;

namespace Component.CloudProMobile.SignalRClient.Services
{
    internal class HubConnectionWrapper : IHubConnectionWrapper
    {
        /// <summary>
        /// The single connection every member acts on; it is set once, in the constructor.
        /// </summary>
        private readonly HubConnection _hubConnection;

        public HubConnectionWrapper(HubConnection hubConnection)
        {
            _hubConnection = hubConnection;
        }

        /// <summary>
        /// Handlers go straight onto the connection's event, so a handler added here can be removed
        /// through UnsubscribeFromStateChanged, and the reverse also holds.
        /// </summary>
        public event Action<StateChange> StateChanged
        {
            add => _hubConnection.StateChanged += value;
            remove => _hubConnection.StateChanged -= value;
        }

        public event Action<Exception> Error
        {
            add => _hubConnection.Error += value;
            remove => _hubConnection.Error -= value;
        }

        public void Stop() => _hubConnection.Stop();

        public IHubProxy CreateHubProxy(string hubName) => _hubConnection.CreateHubProxy(hubName);

        /// <summary>
        /// Headers must be added before Start so that they are sent with the connection requests.
        /// </summary>
        public void AddHeader(string key, string value) => _hubConnection.Headers.Add(key, value);

        public async Task Start() => await _hubConnection.Start();

        public void SubscribeToStateChanged(Action<StateChange> handler) => _hubConnection.StateChanged += handler;

        public void UnsubscribeFromStateChanged(Action<StateChange> handler) => _hubConnection.StateChanged -= handler;

        public void SubscribeToError(Action<Exception> handler) => _hubConnection.Error += handler;

        public void UnsubscribeFromError(Action<Exception> handler) => _hubConnection.Error -= handler;

        /// <summary>
        /// No value is stored here; reads and writes go directly to the connection's
        /// DeadlockErrorTimeout.
        /// </summary>
        public TimeSpan HubConnectionDeadlockErrorTimeout
        {
            get
            {
                return _hubConnection.DeadlockErrorTimeout;
            }
            set
            {
                _hubConnection.DeadlockErrorTimeout = value;
            }
        }
    }
}
