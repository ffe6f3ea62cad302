// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// One entry of the log.
    /// </summary>
    public class LogMessage
    {
        /// <summary>
        /// When the entry was written.
        /// </summary>
        public DateTime Timestamp { get; init; }

        /// <summary>
        /// The text of the entry.
        /// </summary>
        public string Content { get; init; }

        /// <summary>
        /// The name of the entry's LogMessageType.
        /// </summary>
        public string Type { get; init; }

        /// <summary>
        /// The entry as one line of a log file.
        /// </summary>
        public override string ToString() => $"{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Type}] {Content}";
    }
}
