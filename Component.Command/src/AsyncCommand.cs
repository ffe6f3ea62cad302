using System;
using System.Threading.Tasks;
using Component.Contracts.Commands;

namespace Component.Command
{
    /// <summary>
    /// Command that runs an asynchronous action; it can run when no condition is given or the
    /// condition holds for the parameter.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<object, Task> _execute;
        private readonly Func<object, bool> _canExecute;

        /// <summary>
        /// Creates the command; without canExecute it can always run.
        /// </summary>
        public AsyncCommand(Func<object, Task> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Raised by NotifyCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Whether the command can run with the parameter.
        /// </summary>
        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        /// <summary>
        /// Runs the action with the parameter.
        /// </summary>
        public Task ExecuteAsync(object parameter) => _execute(parameter);

        /// <summary>
        /// Runs the action without waiting for it.
        /// </summary>
        public async void Execute(object parameter) => await ExecuteAsync(parameter);

        /// <summary>
        /// Tells bound controls to ask CanExecute again.
        /// </summary>
        public void NotifyCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Command with a typed parameter; a parameter of another type is passed on as default(T).
    /// </summary>
    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        /// <summary>
        /// Creates the command; without canExecute it can always run.
        /// </summary>
        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Raised by NotifyCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Whether the command can run with the parameter.
        /// </summary>
        public bool CanExecute(T parameter) => _canExecute?.Invoke(parameter) ?? true;

        /// <summary>
        /// Whether the command can run with the parameter.
        /// </summary>
        public bool CanExecute(object parameter) => CanExecute(parameter is T value ? value : default);

        /// <summary>
        /// Runs the action with the parameter.
        /// </summary>
        public Task ExecuteAsync(T parameter) => _execute(parameter);

        /// <summary>
        /// Runs the action with the parameter.
        /// </summary>
        public Task ExecuteAsync(object parameter) => ExecuteAsync(parameter is T value ? value : default);

        /// <summary>
        /// Runs the action without waiting for it.
        /// </summary>
        public async void Execute(T parameter) => await ExecuteAsync(parameter);

        /// <summary>
        /// Runs the action without waiting for it.
        /// </summary>
        public void Execute(object parameter) => Execute(parameter is T value ? value : default);

        /// <summary>
        /// Tells bound controls to ask CanExecute again.
        /// </summary>
        public void NotifyCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
