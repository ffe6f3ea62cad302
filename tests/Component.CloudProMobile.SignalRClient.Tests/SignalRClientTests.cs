using Component.CloudProMobile.CloudProgrammer.Tests.App;
using Component.CloudProMobile.SignalRClient.Contracts;
using Component.CloudProMobile.SignalRClient.Services;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.CloudProMobile.SignalRClient.Tests;

/// <summary>
/// The started app's SignalR clients on the backend stand-in's CloudPro relay: the session's client
/// and the trigger hub's listener for the professional's fitting requests.
/// </summary>
[Collection(nameof(StartedApp))]
public class SignalRClientTests(StartedApp app)
{
    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static SignalRClientSettings Settings(RemoteFittingRequest request, string token = null) => new()
    {
        Url = request.RelayUrl,
        HubName = request.HubName,
        ConnectionToken = token ?? request.ChannelToken,
        HcpConnexxId = request.ConnexxId,
        PatientAppId = request.PatientId,
        RequestId = request.RequestId,
        CorrelationContext = "context-1",
        TraceParent = "parent-1",
        TraceState = "state-1",
        AutoReconnectEnbaled = true,
        HubConnectionDeadlockErrorTimeout = 5000,
        SignalRHubConnectionTimeout = 10000,
        SignalRReconnectTimeout = 10,
    };

    [Fact]
    public async Task Start_RegistersTheClient_WhichThenCallsTheHubAndReceivesItsCalls_UntilStopped()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var session = await RelaySession.OpenAsync();
        var client = Resolve<ISignalRClient>();
        var subscriptions = 0;
        var received = new List<(string, int)>();
        try
        {
            Assert.True(await client.Start(Settings(session.Request), () =>
            {
                subscriptions++;
                client.RegisterOnHubInvokation<string, int>("Counted", (sender, count) => received.Add((sender, count)));
            }));

            var registration = await session.WaitForCallAsync("RegisterClientWithNotification");
            Assert.Equal((RelaySession.Hcp, RelaySession.Patient), ((string)registration[0], (string)registration[1]));
            Assert.Equal(1, subscriptions);
            client.Invoke("Ping", RelaySession.Hcp, RelaySession.Patient, 7);
            Assert.True(await session.SendAsync("Counted", 3));

            var ping = await session.WaitForCallAsync("Ping");
            Assert.Equal((RelaySession.Hcp, RelaySession.Patient, 7), ((string)ping[0], (string)ping[1], (int)ping[2]));
            await StartedApp.WaitAsync(() => Task.FromResult(received.Count == 1));
            Assert.Equal((RelaySession.Hcp, 3), received[0]);
        }
        finally
        {
            await client.Stop();
        }

        Assert.False(await session.SendAsync("Counted", 4));
        Assert.Single(await session.CallsAsync("RegisterClientWithNotification"));
    }

    [Fact]
    public async Task Start_RefusedAsUnauthorized_IsFalse()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var session = await RelaySession.OpenAsync();
        var client = Resolve<ISignalRClient>();
        try
        {
            Assert.False(await client.Start(Settings(session.Request, token: "expired"), () => { }));
        }
        finally
        {
            await client.Stop();
        }
    }

    [Fact]
    public async Task TriggerConnect_ListensForFittingRequests_AnnouncingTheConnectWithNullOnlyForAnIdentifier()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var trigger = Resolve<IRFRequestTriggerService>();
        var triggerSession = await RelaySession.OpenAsync("TriggerHub");
        var hub = triggerSession.Request;
        var requests = new List<RemoteFittingRequest>();
        try
        {
            Assert.True(await trigger.Connect(null, hub.RelayUrl, hub.ChannelToken, hub.HubName, requests.Add));
            await Task.Delay(200);
            Assert.Empty(requests);
            trigger.Disconnect();

            Assert.True(await trigger.Connect("cxx-1", hub.RelayUrl, hub.ChannelToken, hub.HubName, requests.Add));
            var fitting = (await RelaySession.OpenAsync()).Request;
            Assert.True(await triggerSession.SendWithoutSenderAsync("RequestRemoteFitting", fitting));

            await StartedApp.WaitAsync(() => Task.FromResult(requests.Count == 2));
            Assert.Null(requests[0]);
            Assert.True(requests[1].IsValid());
            Assert.Equal((fitting.ChannelToken, fitting.HubName), (requests[1].ChannelToken, requests[1].HubName));
            trigger.Disconnect();
            Assert.False(await triggerSession.SendWithoutSenderAsync("RequestRemoteFitting", fitting));

            Assert.False(await trigger.Connect("cxx-1", hub.RelayUrl, "expired", hub.HubName, requests.Add));
        }
        finally
        {
            trigger.Disconnect();
        }
    }
}
