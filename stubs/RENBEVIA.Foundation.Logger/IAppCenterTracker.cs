// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Sends usage events.
    /// </summary>
    public interface IAppCenterTracker
    {
        /// <summary>
        /// Sends one event with its properties.
        /// </summary>
        void TrackEvents(string eventName, Dictionary<string, string> properties);
    }
}
