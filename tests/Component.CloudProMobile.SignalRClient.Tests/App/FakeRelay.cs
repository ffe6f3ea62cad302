using Component.CloudProMobile.SignalRClient.Services;

namespace Component.CloudProMobile.SignalRClient.Tests.App;

/// <summary>
/// A remote fitting relay held in memory: every connection the app opens is kept, and it
/// acknowledges a client's registration as the relay hub does.
/// </summary>
internal sealed class FakeRelay : IHubConnectionWrapperFactory
{
    public List<FakeRelayConnection> Connections { get; } = new();

    public bool AcknowledgesRegistration { get; set; } = true;

    public FakeRelayConnection Last => Connections[^1];

    public IHubConnectionWrapper CreateHubConnectionWrapper(string url)
    {
        var connection = new FakeRelayConnection(this, url);
        Connections.Add(connection);
        return connection;
    }
}
