/*
 * Abstracts the hub connection operations the clients use: start, stop, headers, proxy creation,
 * state and error events, and the deadlock timeout. Events can be joined either with event syntax
 * or through the Subscribe/Unsubscribe methods.
 */
using Microsoft.AspNet.SignalR.Client;
using System;
using System.Threading.Tasks;

namespace Component.CloudProMobile.SignalRClient.Services
{
    public interface IHubConnectionWrapper
    {
        Task Start();
        void Stop();
        event Action<StateChange> StateChanged;
        event Action<Exception> Error;
        IHubProxy CreateHubProxy(string hubName);
        void AddHeader(string key, string value);
        void SubscribeToStateChanged(Action<StateChange> handler);
        void UnsubscribeFromStateChanged(Action<StateChange> handler);
        void SubscribeToError(Action<Exception> handler);
        void UnsubscribeFromError(Action<Exception> handler);
        TimeSpan HubConnectionDeadlockErrorTimeout { get; set; }
    }
}
