// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using System.Diagnostics;

namespace Android.Util
{
    /// <summary>
    /// The system log; the host writes it to the trace listeners.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Writes an error line under the tag; returns the number of characters written.
        /// </summary>
        public static int Error(string tag, string msg)
        {
            var line = $"E/{tag}: {msg}";
            Trace.WriteLine(line);
            return line.Length;
        }
    }
}
