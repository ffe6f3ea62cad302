using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// A view model told when its page is about to be left and once it is left.
    /// </summary>
    public interface INavigableFrom
    {
        /// <summary>
        /// Called before the move away from this page.
        /// </summary>
        Task OnNavigatingFrom(INavigationParameters? parameters);

        /// <summary>
        /// Called after the move away from this page.
        /// </summary>
        Task OnNavigatedFrom(INavigationParameters? parameters);
    }
}
