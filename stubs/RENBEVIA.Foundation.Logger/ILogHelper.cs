// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Reads and clears the app's log.
    /// </summary>
    public interface ILogHelper
    {
        /// <summary>
        /// Every entry of the log.
        /// </summary>
        IEnumerable<LogMessage> GetLogMessagesFromLog();

        /// <summary>
        /// Removes the entries older than the given number of days; 0 removes every entry.
        /// </summary>
        void ClearEntries(int olderThanDays);
    }
}
