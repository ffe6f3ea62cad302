// Stand-in for the AsyncAwaitBestPractices package (not served by the registry).
using System.Windows.Input;

namespace AsyncAwaitBestPractices.MVVM
{
    /// <summary>
    /// A command whose work is asynchronous.
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        /// <summary>
        /// Runs the command's work.
        /// </summary>
        Task ExecuteAsync();
    }
}
