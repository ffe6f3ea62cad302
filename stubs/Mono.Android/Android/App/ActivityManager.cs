// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// The system's view of the running processes.
    /// </summary>
    public class ActivityManager : Java.Lang.Object
    {
        private readonly Context _context;

        internal ActivityManager(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// How important the app's own process is to the system; the host lowers it when the app goes to the background.
        /// </summary>
        public Importance ProcessImportance { get; set; } = Importance.Foreground;

        /// <summary>
        /// The running processes: the app's own, named after its package.
        /// </summary>
        public IList<RunningAppProcessInfo> RunningAppProcesses =>
            new List<RunningAppProcessInfo> { new(_context.PackageName, ProcessImportance) };

        /// <summary>
        /// One running process.
        /// </summary>
        public class RunningAppProcessInfo : Java.Lang.Object
        {
            /// <summary>
            /// Describes the process with the given name and importance.
            /// </summary>
            public RunningAppProcessInfo(string processName, Importance importance)
            {
                ProcessName = processName;
                Importance = importance;
            }

            /// <summary>
            /// The process name.
            /// </summary>
            public string ProcessName { get; set; }

            /// <summary>
            /// How important the process is to the system.
            /// </summary>
            public Importance Importance { get; set; }
        }
    }
}
