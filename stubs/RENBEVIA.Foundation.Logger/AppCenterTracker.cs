// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry); the analytics service it reports to is not rebuilt.
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Tracks events by writing them, with their properties, into the log.
    /// </summary>
    public class AppCenterTracker : IAppCenterTracker
    {
        /// <inheritdoc />
        public void TrackEvents(string eventName, Dictionary<string, string> properties)
        {
            var values = properties == null ? string.Empty : string.Join(", ", properties.Select(property => $"{property.Key}={property.Value}"));
            Log.Message($"[EVENT] {eventName} {values}");
        }
    }
}
