// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.TaskExtension (not served by any registry).
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.TaskExtension
{
    /// <summary>
    /// Helpers for tasks nobody awaits.
    /// </summary>
    public static class Tasks
    {
        /// <summary>
        /// Lets the task run on and writes its failure to the log.
        /// </summary>
        public static async void AsFireAndForget(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
            }
        }
    }
}
