// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Gives the display configuration of a log entry type.
    /// </summary>
    public interface ILogEntryConfigurator
    {
        /// <summary>
        /// The configuration for the entries of the given type name.
        /// </summary>
        LogEntryConfiguration ResolveConfiguration(string type);
    }
}
