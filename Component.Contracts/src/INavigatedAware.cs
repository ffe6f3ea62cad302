using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// A view model handed the navigation parameters when its page is resolved.
    /// </summary>
    public interface INavigatedAware
    {
        /// <summary>
        /// Called with the parameters of the move to this page.
        /// </summary>
        void OnNavigatedTo(INavigationParameters? parameters);
    }
}
