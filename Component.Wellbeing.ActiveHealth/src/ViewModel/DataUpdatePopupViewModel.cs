/*
 * Backs a popup whose only action is a close command, which asks the popup navigation service to
 * remove a popup.
 */
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    public class DataUpdatePopupViewModel : ViewModelBase
    {
        public IAsyncCommand ClosePopupCommand { get; }

        public DataUpdatePopupViewModel(IUiThreadService uiThreadService, IPopupNavigationService popUpNavigationService) : base(uiThreadService)
        {
            ClosePopupCommand = new AsyncCommand(_ => popUpNavigationService.RemovePopupAsync());
        }
    }
}
