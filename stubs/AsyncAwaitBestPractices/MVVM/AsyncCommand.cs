// Stand-in for the AsyncAwaitBestPractices package (not served by the registry).
namespace AsyncAwaitBestPractices.MVVM
{
    /// <summary>
    /// Runs asynchronous work as a command; without multiple executions it cannot run again while a run is going on.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly bool _allowsMultipleExecutions;
        private int _executionCount;

        /// <summary>
        /// Creates the command for the work.
        /// </summary>
        public AsyncCommand(Func<Task> execute, bool allowsMultipleExecutions = true)
        {
            _execute = execute;
            _allowsMultipleExecutions = allowsMultipleExecutions;
        }

        /// <summary>
        /// Raised when the command starts or ends a run it cannot overlap.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// False while a run is going on and multiple executions are not allowed.
        /// </summary>
        public bool CanExecute(object parameter) => _allowsMultipleExecutions || _executionCount == 0;

        /// <summary>
        /// Runs the work and waits for it.
        /// </summary>
        public async Task ExecuteAsync()
        {
            _executionCount++;
            RaiseCanExecuteChanged();
            try
            {
                await _execute();
            }
            finally
            {
                _executionCount--;
                RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Starts the work; its failure goes to the default exception handling.
        /// </summary>
        public void Execute(object parameter) => ExecuteAsync().SafeFireAndForget();

        private void RaiseCanExecuteChanged()
        {
            if (!_allowsMultipleExecutions)
            {
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
