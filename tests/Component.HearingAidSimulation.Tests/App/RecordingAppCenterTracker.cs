using RENBEVIA.Foundation.Logger;

namespace Component.HearingAidSimulation.Tests.App;

/// <summary>
/// Records the tracked events.
/// </summary>
internal sealed class RecordingAppCenterTracker : IAppCenterTracker
{
    public List<(string EventName, Dictionary<string, string> Properties)> Events { get; } = new();

    public void TrackEvents(string eventName, Dictionary<string, string> properties) => Events.Add((eventName, properties));
}
