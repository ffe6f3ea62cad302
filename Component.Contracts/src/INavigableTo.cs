using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// A view model told when its page is about to be shown and once it is shown.
    /// </summary>
    public interface INavigableTo
    {
        /// <summary>
        /// Called before the move to this page.
        /// </summary>
        Task OnNavigatingTo(INavigationParameters? parameters);

        /// <summary>
        /// Called after the move to this page.
        /// </summary>
        Task OnNavigatedTo(INavigationParameters? parameters);
    }
}
