using System.Diagnostics;

namespace Component.Benchmark
{
    /// <summary>
    /// Starting tasks whose result nobody awaits.
    /// </summary>
    public static class TaskExtension
    {
        /// <summary>
        /// Lets the task run on; a fault is observed and traced instead of being lost.
        /// </summary>
        public static void FireAndForgetSafeAsync(this Task task)
        {
            task.ContinueWith(result =>
            {
                Trace.TraceError($"Exception occured during FireAndForget: {result.Exception}");
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
