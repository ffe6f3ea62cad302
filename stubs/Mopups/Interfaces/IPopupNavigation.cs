// Stand-in for the Mopups package (popup pages over MAUI; not served by the registry).
using Mopups.Events;
using Mopups.Pages;

namespace Mopups.Interfaces
{
    /// <summary>
    /// The popup stack.
    /// </summary>
    public interface IPopupNavigation
    {
        /// <summary>
        /// Raised after a popup is pushed.
        /// </summary>
        event EventHandler<PopupNavigationEventArgs> Pushed;

        /// <summary>
        /// Raised after a popup is popped.
        /// </summary>
        event EventHandler<PopupNavigationEventArgs> Popped;

        /// <summary>
        /// The popups shown, the topmost last.
        /// </summary>
        IReadOnlyList<PopupPage> PopupStack { get; }

        /// <summary>
        /// Shows the popup on top.
        /// </summary>
        Task PushAsync(PopupPage page, bool animate = true);

        /// <summary>
        /// Removes the topmost popup.
        /// </summary>
        Task PopAsync(bool animate = true);

        /// <summary>
        /// Removes every popup.
        /// </summary>
        Task PopAllAsync(bool animate = true);

        /// <summary>
        /// Removes the given popup.
        /// </summary>
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}
