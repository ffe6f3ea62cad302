/*
 * Lists the debug entries supplied by the injected service and acts as a launcher. Setting
 * SelectedOption runs that entry's Open action and then clears the selection, so the same entry
 * can be picked again.
 */
using System.Collections.ObjectModel;
using DRALADEX.Core.DebugPages.Models;
using DRALADEX.DebugPages.Contracts;
using DRALADEX.Navigation.MVVM;


namespace DRALADEX.Core.DebugPages.ViewModels
{
    public class DebugViewModel : PropertyChangedHandlerBase
    {
        private readonly IDebugViewItemService _debugViewItemService;

        public ObservableCollection<DebugViewItem> Options { get; private set; }

        private DebugViewItem _selectedOption;

        public DebugViewItem SelectedOption
        {
            get => _selectedOption;
            set
            {
                _selectedOption = value;

                // Both the entry and its Open action may be null, and either case skips the call.
                _selectedOption?.Open?.Invoke();

                // The reset goes through SetProperty instead of the field alone, so bindings hear
                // the change and the list shows nothing selected.
                SetProperty(ref _selectedOption, null);
            }
        }

        public string Title { get; set; }

        public DebugViewModel(IDebugViewItemService debugViewItemService)
        {
            _debugViewItemService = debugViewItemService;
            InitOptions();

            Title = "Debug Page";
        }

        private void InitOptions() => Options = _debugViewItemService.Options;
    }
}
