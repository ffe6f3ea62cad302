// Stand-in for the AsyncAwaitBestPractices package (not served by the registry).
namespace AsyncAwaitBestPractices
{
    /// <summary>
    /// Runs tasks nobody awaits without losing their failures.
    /// </summary>
    public static class SafeFireAndForgetExtensions
    {
        private static Action<Exception> _defaultExceptionHandler;

        /// <summary>
        /// Sets the handler every failure of a task run this way goes to, besides its own handler.
        /// </summary>
        public static void SetDefaultExceptionHandling(Action<Exception> onException) => _defaultExceptionHandler = onException;

        /// <summary>
        /// Lets the task run on; a failure goes to onException and to the default handler, if set.
        /// </summary>
        public static async void SafeFireAndForget(this Task task, Action<Exception> onException = null)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception exception) when (onException is not null || _defaultExceptionHandler is not null)
            {
                onException?.Invoke(exception);
                _defaultExceptionHandler?.Invoke(exception);
            }
        }
    }
}
