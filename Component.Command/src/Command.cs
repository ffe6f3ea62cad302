using System;
using Component.Contracts.Commands;

namespace Component.Command
{
    /// <summary>
    /// Command that runs an action; it can run when no condition is given or the condition holds
    /// for the parameter.
    /// </summary>
    public class Command : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        /// <summary>
        /// Creates the command; without canExecute it can always run.
        /// </summary>
        public Command(Action<object> execute, Func<object, bool> canExecute = null)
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
        public void Execute(object parameter) => _execute(parameter);

        /// <summary>
        /// Tells bound controls to ask CanExecute again.
        /// </summary>
        public void NotifyCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
    /// <summary>
    /// Command that runs an action with a typed parameter.
    /// </summary>
    public class Command<T> : ICommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        /// <summary>
        /// Creates the command; without canExecute it can always run.
        /// </summary>
        public Command(Action<T> execute, Func<T, bool> canExecute = null)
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
        /// Whether the command can run with the parameter, given as object.
        /// </summary>
        public bool CanExecute(object parameter) => CanExecute(parameter is T value ? value : default);

        /// <summary>
        /// Runs the action with the parameter.
        /// </summary>
        public void Execute(T parameter) => _execute(parameter);

        /// <summary>
        /// Runs the action with the parameter, given as object.
        /// </summary>
        public void Execute(object parameter) => Execute(parameter is T value ? value : default);

        /// <summary>
        /// Tells bound controls to ask CanExecute again.
        /// </summary>
        public void NotifyCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
