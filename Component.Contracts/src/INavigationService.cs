using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Moves between pages registered by view path.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Pushes the page registered at the path onto the current stack.
        /// </summary>
        Task NavigateAsync(string viewPath, INavigationParameters? parameters = null);

        /// <summary>
        /// Pops the page shown; the root page stays.
        /// </summary>
        Task GoBackAsync();

        /// <summary>
        /// Whether a page of the type registered at the path is on the stack.
        /// </summary>
        Task<bool> IsPageOnNavigationStack(string viewPath);

        /// <summary>
        /// Pops down to the topmost page of the type registered at the path.
        /// </summary>
        Task GoBackToPageAsync(string viewPath, INavigationParameters? parameters = null);

        /// <summary>
        /// Replaces the stack with the page registered at the path.
        /// </summary>
        Task SetRootView(string viewPath, INavigationParameters? parameters = null);

        /// <summary>
        /// Pops every page above the root.
        /// </summary>
        Task PopToRootAsync();
    }
}
