// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// The entries written to the log while the app runs.
    /// </summary>
    public class LogStorage
    {
        private readonly List<LogMessage> _entries = new();

        /// <summary>
        /// A snapshot of every entry, oldest first.
        /// </summary>
        public IEnumerable<LogMessage> GetAllEntries()
        {
            lock (_entries)
            {
                return _entries.ToList();
            }
        }

        /// <summary>
        /// Adds an entry.
        /// </summary>
        public void Add(LogMessage message)
        {
            lock (_entries)
            {
                _entries.Add(message);
            }
        }

        /// <summary>
        /// Removes the entries older than the given number of days; 0 removes every entry.
        /// </summary>
        public void Clear(int olderThanDays)
        {
            var limit = DateTime.Now.AddDays(-olderThanDays);
            lock (_entries)
            {
                _entries.RemoveAll(entry => entry.Timestamp <= limit);
            }
        }
    }
}
