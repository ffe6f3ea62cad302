using System.Reflection;
using Component.CloudProMobile.SignalRClient.Services;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Hubs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Component.CloudProMobile.SignalRClient.Tests.App;

/// <summary>
/// One connection to the <see cref="FakeRelay"/> and its hub proxy: it records the headers and the
/// hub calls of the app and delivers the relay's calls to the handlers the app registered.
/// </summary>
internal sealed class FakeRelayConnection : IHubConnectionWrapper, IHubProxy
{
    private static readonly MethodInfo DeliverToSubscription = typeof(Subscription).GetMethod("OnReceived", BindingFlags.Instance | BindingFlags.NonPublic);
    private readonly FakeRelay _relay;
    private readonly Dictionary<string, Subscription> _subscriptions = new();

    public FakeRelayConnection(FakeRelay relay, string url)
    {
        _relay = relay;
        Url = url;
    }

    public event Action<StateChange> StateChanged;

    public event Action<Exception> Error;

    public string Url { get; }

    public string HubName { get; private set; }

    public Dictionary<string, string> Headers { get; } = new();

    public List<(string Method, object[] Arguments)> Calls { get; } = new();

    public bool IsStopped { get; private set; }

    public TimeSpan HubConnectionDeadlockErrorTimeout { get; set; }

    public JToken this[string name] { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

    public JsonSerializer JsonSerializer { get; } = JsonSerializer.CreateDefault();

    public Task Start()
    {
        ChangeState(ConnectionState.Disconnected, ConnectionState.Connecting);
        ChangeState(ConnectionState.Connecting, ConnectionState.Connected);
        return Task.CompletedTask;
    }

    public void Stop()
    {
        IsStopped = true;
        ChangeState(ConnectionState.Connected, ConnectionState.Disconnected);
    }

    public void ChangeState(ConnectionState oldState, ConnectionState newState) => StateChanged?.Invoke(new StateChange(oldState, newState));

    public void Fail(Exception exception) => Error?.Invoke(exception);

    /// <summary>
    /// The relay calls a method on the app with the arguments sent as JSON.
    /// </summary>
    public void Send(string method, params object[] arguments)
    {
        if (_subscriptions.TryGetValue(method, out var subscription))
        {
            DeliverToSubscription.Invoke(subscription, new object[] { arguments.Select(argument => JToken.FromObject(argument)).ToList() });
        }
    }

    public IHubProxy CreateHubProxy(string hubName)
    {
        HubName = hubName;
        return this;
    }

    public void AddHeader(string key, string value) => Headers.Add(key, value);

    public void SubscribeToStateChanged(Action<StateChange> handler) => StateChanged += handler;

    public void UnsubscribeFromStateChanged(Action<StateChange> handler) => StateChanged -= handler;

    public void SubscribeToError(Action<Exception> handler) => Error += handler;

    public void UnsubscribeFromError(Action<Exception> handler) => Error -= handler;

    public Task Invoke(string method, params object[] args)
    {
        lock (Calls)
        {
            Calls.Add((method, args));
        }

        if (method == "RegisterClientWithNotification" && _relay.AcknowledgesRegistration)
        {
            Send("AckRegister", "registered");
        }

        return Task.CompletedTask;
    }

    public Task<T> Invoke<T>(string method, params object[] args) => throw new NotSupportedException();

    public Task Invoke<T>(string method, Action<T> onProgress, params object[] args) => throw new NotSupportedException();

    public Task<TResult> Invoke<TResult, TProgress>(string method, Action<TProgress> onProgress, params object[] args) => throw new NotSupportedException();

    public Subscription Subscribe(string eventName)
    {
        if (!_subscriptions.TryGetValue(eventName, out var subscription))
        {
            subscription = new Subscription();
            _subscriptions[eventName] = subscription;
        }

        return subscription;
    }
}
