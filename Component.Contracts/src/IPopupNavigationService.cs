using System;
using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Shows and removes popups registered by view path.
    /// </summary>
    public interface IPopupNavigationService
    {
        /// <summary>
        /// Raised when a popup is pushed.
        /// </summary>
        event EventHandler<PopupNavigationEventArgs>? Pushed;

        /// <summary>
        /// Raised when a popup is popped.
        /// </summary>
        event EventHandler<PopupNavigationEventArgs>? Popped;

        /// <summary>
        /// Shows the view registered at the path as a popup, with the view model as binding context.
        /// </summary>
        Task ShowPopupAsync(string viewPath, object? viewModel = null, bool animate = true);

        /// <summary>
        /// Removes the topmost popup.
        /// </summary>
        Task RemovePopupAsync();

        /// <summary>
        /// Removes the topmost popup.
        /// </summary>
        Task RemovePopupAsync(bool animate);

        /// <summary>
        /// Removes the given popup.
        /// </summary>
        Task RemovePopupAsync(IPopupPage popupPage);

        /// <summary>
        /// Removes the given popup.
        /// </summary>
        Task RemovePopupAsync(IPopupPage popupPage, bool animate);

        /// <summary>
        /// Removes every popup.
        /// </summary>
        Task RemoveAllPopupAsync(bool animate = true);
    }
}
