// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
using System.Diagnostics;

namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// The app-wide log. Entries go to the trace listeners while the log is initialized with a channel other than None or Null.
    /// </summary>
    public static class Log
    {
        private static LogChannels _channels;

        /// <summary>
        /// The entries written so far.
        /// </summary>
        public static LogStorage Instance { get; } = new();

        /// <summary>
        /// Sets the channels entries are written to.
        /// </summary>
        public static void Initialize(LogChannels channels)
        {
            _channels = channels;
        }

        /// <summary>
        /// Writes a message.
        /// </summary>
        public static void Message(string message, LogChannels channels = LogChannels.Default)
        {
            Write("Message", message, channels);
        }

        /// <summary>
        /// Writes a message with extra information to the given channels.
        /// </summary>
        public static void Message(string message, string info, LogChannels channels = LogChannels.Default)
        {
            Write("Message", string.IsNullOrEmpty(info) ? message : $"{message} {info}", channels);
        }

        /// <summary>
        /// Writes a warning.
        /// </summary>
        public static void Warning(string message, string info = "")
        {
            Write("Warning", string.IsNullOrEmpty(info) ? message : $"{message} {info}", LogChannels.Default);
        }

        /// <summary>
        /// Writes an error.
        /// </summary>
        public static void Error(string message, string info = "", LogChannels channels = LogChannels.Default)
        {
            Write("Error", string.IsNullOrEmpty(info) ? message : $"{message} {info}", channels);
        }

        /// <summary>
        /// Writes an exception.
        /// </summary>
        public static void Exception(Exception exception, object localizerKeys = null, LogChannels channels = default, string info = "")
        {
            Write("Exception", string.IsNullOrEmpty(info) ? exception.ToString() : $"{info} {exception}", channels == LogChannels.None ? LogChannels.Default : channels);
        }

        private static void Write(string level, string text, LogChannels channels)
        {
            if (_channels is LogChannels.None or LogChannels.Null || channels is LogChannels.None or LogChannels.Null)
            {
                return;
            }

            var entry = new LogMessage { Timestamp = DateTime.Now, Type = level, Content = text };
            Instance.Add(entry);
            Trace.WriteLine($"{entry.Timestamp:O} [{level}] {text}");
        }
    }
}
