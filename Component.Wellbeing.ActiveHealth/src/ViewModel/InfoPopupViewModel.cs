/*
 * Gives an info popup two texts to bind to and a command that closes it. Title and Content have
 * private setters, so InitializeInfoPopup is the only way to change them. Closing goes through the
 * popup navigation service given to the constructor.
 */
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// One shared instance serves every info popup. Callers set the text through
    /// InitializeInfoPopup before showing it.
    /// </summary>
    public class InfoPopupViewModel : ViewModelBase
    {
        private readonly IPopupNavigationService _popUpNavigationService;

        private string _content;
        private string _title;

        public IAsyncCommand CloseActivityInfoPopupCommand { get; private set; }

        public string Content
        {
            get => _content;
            private set => SetValue(ref _content, value);
        }

        public string Title
        {
            get => _title;
            private set => SetValue(ref _title, value);
        }

        public InfoPopupViewModel(IUiThreadService uiThreadService, IPopupNavigationService popUpNavigationService)
            : base(uiThreadService)
        {
            _popUpNavigationService = popUpNavigationService;
            InitializeCommands();
        }

        private void InitializeCommands()
        {
            // Closing removes all open popups, not only this one.
            CloseActivityInfoPopupCommand = new AsyncCommand(_ => _popUpNavigationService.RemoveAllPopupAsync(true));
        }
        
        /// <summary>
        /// Title is set before Content, each through its own setter. Because the instance is
        /// shared, a second call overwrites both, and the last caller's text is what shows.
        /// </summary>
        public void InitializeInfoPopup(string title, string content)
        {
            Title = title;
            Content = content;
        }
    }
}
