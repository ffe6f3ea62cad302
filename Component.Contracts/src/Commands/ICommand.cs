using System.Windows.Input;

namespace Component.Contracts.Commands
{
    /// <summary>
    /// Extended Command Interface
    /// </summary>
    /// <seealso cref="System.Windows.Input.ICommand" />
    public interface ICommand : System.Windows.Input.ICommand
    {
        /// <summary>
        /// Notifies the can execute has changed.
        /// </summary>
        void NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Typed command; the parameter type is contravariant, so a command for a base type serves
    /// derived types.
    /// </summary>
    public interface ICommand<in T> : ICommand
    {
        /// <summary>
        /// Typed overload alongside the object-based members inherited from
        /// System.Windows.Input.ICommand.
        /// </summary>
        bool CanExecute(T parameter);
        void Execute(T parameter);
    }
}
