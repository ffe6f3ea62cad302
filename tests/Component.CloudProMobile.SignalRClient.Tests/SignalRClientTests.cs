using Component.CloudProMobile.SignalRClient.Contracts;
using Component.CloudProMobile.SignalRClient.Services;
using Component.CloudProMobile.SignalRClient.Tests.App;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using CloudProgrammerStartup = Component.CloudProMobile.CloudProgrammer.Startup;

namespace Component.CloudProMobile.SignalRClient.Tests;

public class SignalRClientTests
{
    private static ServiceProvider CreateApp(IHubConnectionWrapperFactory relay = null)
    {
        var services = new ServiceCollection().AddLogging();
        Startup.ConfigureServices(services);
        CloudProgrammerStartup.ConfigureServices(services);
        if (relay != null)
        {
            services.AddSingleton(relay);
        }

        return services.BuildServiceProvider();
    }

    private static SignalRClientSettings Settings(string url = "http://relay.test/signalr", bool autoReconnect = true, int connectionTimeout = 10000) => new()
    {
        Url = url,
        HubName = "RemoteFittingHub",
        ConnectionToken = "token",
        HcpConnexxId = "hcp-1",
        PatientAppId = "patient-1",
        RequestId = "request-1",
        CorrelationContext = "context-1",
        TraceParent = "parent-1",
        TraceState = "state-1",
        AutoReconnectEnbaled = autoReconnect,
        HubConnectionDeadlockErrorTimeout = 5000,
        SignalRHubConnectionTimeout = connectionTimeout,
        SignalRReconnectTimeout = 10,
    };

    private static async Task WaitUntil(Func<bool> condition)
    {
        for (var i = 0; i < 500 && !condition(); i++)
        {
            await Task.Delay(20);
        }
    }

    [Fact]
    public async Task Start_ConnectsWithTheSessionHeaders_RegistersTheClient_AndIsTrueOnceTheRelayAcknowledges()
    {
        var relay = new FakeRelay();
        using var app = CreateApp(relay);
        var subscriptions = 0;

        Assert.True(await app.GetRequiredService<ISignalRClient>().Start(Settings(), () => subscriptions++));

        var connection = relay.Last;
        Assert.Equal(("http://relay.test/signalr", "RemoteFittingHub"), (connection.Url, connection.HubName));
        Assert.Equal(new Dictionary<string, string>
        {
            ["Authorization"] = "Bearer token", ["request-id"] = "request-1", ["Correlation-Context"] = "context-1",
            ["traceparent"] = "parent-1", ["tracestate"] = "state-1",
        }, connection.Headers);
        Assert.Equal(TimeSpan.FromSeconds(5), connection.HubConnectionDeadlockErrorTimeout);
        Assert.Equal(1, subscriptions);
        var call = Assert.Single(connection.Calls);
        Assert.Equal("RegisterClientWithNotification", call.Method);
        Assert.Equal(new object[] { "hcp-1", "patient-1" }, call.Arguments);
    }

    [Fact]
    public async Task Start_WithoutAcknowledgement_IsFalseAfterTheConnectionTimeout()
    {
        using var app = CreateApp(new FakeRelay { AcknowledgesRegistration = false });

        Assert.False(await app.GetRequiredService<ISignalRClient>().Start(Settings(connectionTimeout: 300), () => { }));
    }

    [Fact]
    public async Task Start_RefusedAsUnauthorized_IsFalse_AndStopsTryingAgain()
    {
        using var relay = new UnauthorizingRelay();
        using var app = CreateApp();

        Assert.False(await app.GetRequiredService<ISignalRClient>().Start(Settings(relay.Url), () => { }));

        await Task.Delay(500);
        var requests = relay.Requests;
        await Task.Delay(500);
        Assert.Equal(requests, relay.Requests);
    }

    [Fact]
    public async Task LosingTheConnection_BuildsANewOneAndRegistersAgain_ButAReconnectKeepsTheRegistration()
    {
        var relay = new FakeRelay();
        using var app = CreateApp(relay);
        await app.GetRequiredService<ISignalRClient>().Start(Settings(), () => { });
        var first = relay.Last;

        first.ChangeState(ConnectionState.Reconnecting, ConnectionState.Connected);
        Assert.Single(first.Calls);

        first.ChangeState(ConnectionState.Connected, ConnectionState.Disconnected);
        await WaitUntil(() => relay.Connections.Count == 2 && relay.Last.Calls.Count == 1);
        Assert.True(first.IsStopped);
        Assert.Equal("RegisterClientWithNotification", Assert.Single(relay.Last.Calls).Method);
    }

    [Fact]
    public async Task LosingTheConnection_WithoutAutoReconnect_EndsTheSession()
    {
        var relay = new FakeRelay();
        using var app = CreateApp(relay);
        await app.GetRequiredService<ISignalRClient>().Start(Settings(autoReconnect: false), () => { });

        relay.Last.ChangeState(ConnectionState.Connected, ConnectionState.Disconnected);
        await Task.Delay(100);

        Assert.Single(relay.Connections);
    }

    [Fact]
    public async Task Stop_ClosesTheConnection_WhoseLaterStateChangesNoLongerReachTheClient()
    {
        var relay = new FakeRelay();
        using var app = CreateApp(relay);
        var client = app.GetRequiredService<ISignalRClient>();
        await client.Start(Settings(), () => { });

        await client.Stop();

        Assert.True(relay.Last.IsStopped);
        relay.Last.ChangeState(ConnectionState.Disconnected, ConnectionState.Connected);
        await Task.Delay(100);
        Assert.Single(relay.Connections);
        Assert.Single(relay.Last.Calls);
    }

    [Fact]
    public async Task Invoke_And_RegisterOnHubInvokation_CallTheHubAndReceiveItsCalls()
    {
        var relay = new FakeRelay();
        using var app = CreateApp(relay);
        var client = app.GetRequiredService<ISignalRClient>();
        var received = new List<(string, int)>();
        await client.Start(Settings(), () => client.RegisterOnHubInvokation<string, int>("Counted", (sender, count) => received.Add((sender, count))));

        client.Invoke("Ping", "hcp-1", "patient-1", 7);
        relay.Last.Send("Counted", "hcp-1", 3);

        Assert.Equal("Ping", relay.Last.Calls[^1].Method);
        Assert.Equal(new object[] { "hcp-1", "patient-1", 7 }, relay.Last.Calls[^1].Arguments);
        Assert.Equal(("hcp-1", 3), Assert.Single(received));
    }
}
