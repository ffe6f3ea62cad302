// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Destinations of log entries.
    /// </summary>
    [Flags]
    public enum LogChannels
    {
        None = 0,
        Null = 1,
        Default = 2,
        DefaultDestinations = 4
    }
}
