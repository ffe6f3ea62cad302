// Stand-in for the AsyncAwaitBestPractices package (not served by the registry).
namespace AsyncAwaitBestPractices
{
    /// <summary>
    /// Runs tasks nobody awaits without losing their failures.
    /// </summary>
    public static class SafeFireAndForgetExtensions
    {
        /// <summary>
        /// Lets the task run on; a failure goes to onException, or is dropped when none is given.
        /// </summary>
        public static async void SafeFireAndForget(this Task task, Action<Exception> onException = null)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception exception) when (onException is not null)
            {
                onException(exception);
            }
        }
    }
}
