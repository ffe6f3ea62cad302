using System.Threading.Tasks;
using System.Windows.Input;

namespace Component.Contracts.Commands
{
    /// <summary>
    /// Extended Async or Generic Command Interface
    /// </summary>
    /// <seealso cref="Component.Contracts.Commands.ICommand" />
    public interface IAsyncCommand : ICommand
    {
        /// <summary>
        /// Executes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        Task ExecuteAsync(object parameter);
    }

    /// <summary>
    /// Extended Generic Async Command Interface
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="IAsyncCommand" />
    /// <seealso cref="ICommand{T}" />
    public interface IAsyncCommand<in T> : IAsyncCommand, ICommand<T>
    {
        /// <summary>
        /// Executes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        Task ExecuteAsync(T parameter);
    }
}
