// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Reads and clears the entries of Log.Instance.
    /// </summary>
    public class LogHelper : ILogHelper
    {
        /// <inheritdoc />
        public IEnumerable<LogMessage> GetLogMessagesFromLog() => Log.Instance.GetAllEntries();

        /// <inheritdoc />
        public void ClearEntries(int olderThanDays) => Log.Instance.Clear(olderThanDays);
    }
}
