using Component.CloudProMobile.SignalRClient.Contracts;
using Component.CloudProMobile.SignalRClient.Services;
using Component.CloudProMobile.SignalRClient.Tests.App;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;

namespace Component.CloudProMobile.SignalRClient.Tests;

public class RFRequestTriggerServiceTests
{
    private static ServiceProvider CreateApp(FakeRelay relay = null)
    {
        var services = new ServiceCollection().AddLogging();
        Startup.ConfigureServices(services);
        if (relay != null)
        {
            services.AddSingleton<IHubConnectionWrapperFactory>(relay);
        }

        return services.BuildServiceProvider();
    }

    [Fact]
    public async Task Connect_ListensForFittingRequests_AndAnnouncesEachConnectWithNull()
    {
        var relay = new FakeRelay();
        using var app = CreateApp(relay);
        var requests = new List<RemoteFittingRequest>();
        var trigger = app.GetRequiredService<IRFRequestTriggerService>();

        Assert.True(await trigger.Connect("cxx-1", "http://trigger.test/signalr", "token", "TriggerHub", requests.Add));
        relay.Last.Send("RequestRemoteFitting", new RemoteFittingRequest { RelayUrl = "http://relay.test/signalr", HubName = "RemoteFittingHub", ChannelToken = "channel" });

        Assert.Equal(("http://trigger.test/signalr", "TriggerHub", "Bearer token"), (relay.Last.Url, relay.Last.HubName, relay.Last.Headers["Authorization"]));
        Assert.Null(requests[0]);
        Assert.True(requests[1].IsValid());
        Assert.Equal("channel", requests[1].ChannelToken);
        trigger.Disconnect();
        Assert.True(relay.Last.IsStopped);
    }

    [Fact]
    public async Task Connect_WithoutIdentifier_OnlyListens()
    {
        var relay = new FakeRelay();
        using var app = CreateApp(relay);
        var requests = new List<RemoteFittingRequest>();

        await app.GetRequiredService<IRFRequestTriggerService>().Connect(null, "http://trigger.test/signalr", "token", "TriggerHub", requests.Add);

        Assert.Empty(requests);
    }

    [Fact]
    public async Task Connect_RefusedAsUnauthorized_IsFalse()
    {
        using var relay = new UnauthorizingRelay();
        using var app = CreateApp();

        Assert.False(await app.GetRequiredService<IRFRequestTriggerService>().Connect("cxx-1", relay.Url, "expired", "TriggerHub", _ => { }));
    }
}
