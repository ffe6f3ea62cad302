using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// The popup welcoming the user on the first visit of the wellbeing screens.
    /// </summary>
    public class WelcomePopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Creates the popup view model.
        /// </summary>
        public WelcomePopupViewModel(IUiThreadService uiThreadService, IPopupNavigationService popupNavigationService) : base(uiThreadService)
        {
            ClosePopupCommand = new AsyncCommand(_ => popupNavigationService.RemovePopupAsync());
        }

        /// <summary>
        /// Closes the popup.
        /// </summary>
        public IAsyncCommand ClosePopupCommand { get; }
    }
}
