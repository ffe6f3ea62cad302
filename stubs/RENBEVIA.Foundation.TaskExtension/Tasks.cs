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

        /// <summary>
        /// Raises the event on the thread pool without waiting for its handlers; a handler's failure goes to the log.
        /// </summary>
        public static void InvokeAsFireAndForget<T>(this EventHandler<T> handler, object sender, T args)
        {
            Task.Run(() => handler.Invoke(sender, args)).AsFireAndForget();
        }
    }
}
