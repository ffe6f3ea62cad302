using System.Collections.ObjectModel;
using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Navigation.MainDrawer
{
    /// <summary>
    /// The drawer's list of pages and the one selected.
    /// </summary>
    public class MasterPageViewModel : PropertyChangedHandlerBase
    {
        private MasterPageItem _selectedItem;

        /// <summary>
        /// The pages the drawer lists.
        /// </summary>
        public ObservableCollection<MasterPageItem> Items { get; } = new();

        /// <summary>
        /// The selected page; selecting one unselects the previous and opens it.
        /// </summary>
        public MasterPageItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                var previous = _selectedItem;
                if (SetProperty(ref _selectedItem, value))
                {
                    if (previous != null)
                    {
                        previous.IsSelected = false;
                    }

                    if (value != null)
                    {
                        value.IsSelected = true;
                        value.PerformCustomNavigation?.Invoke();
                    }
                }
            }
        }
    }
}
