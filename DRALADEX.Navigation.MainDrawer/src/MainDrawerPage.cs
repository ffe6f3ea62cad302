namespace DRALADEX.Navigation.MainDrawer
{
    /// <summary>
    /// The app's root page: the drawer's menu beside the navigation stack of the pages.
    /// </summary>
    public class MainDrawerPage : FlyoutPage
    {
        public MainDrawerPage(MainDrawerPageViewModel viewModel)
        {
            BindingContext = viewModel;
            var menu = new CollectionView { SelectionMode = SelectionMode.Single, ItemsSource = viewModel.MasterPageViewModel.Items };
            menu.ItemTemplate = new DataTemplate(() =>
            {
                var title = new Label();
                title.SetBinding(Label.TextProperty, nameof(MasterPageItem.Title));
                return title;
            });
            menu.SetBinding(SelectableItemsView.SelectedItemProperty, new Binding($"{nameof(MainDrawerPageViewModel.MasterPageViewModel)}.{nameof(MasterPageViewModel.SelectedItem)}", source: viewModel));
            Flyout = new ContentPage { Title = "Menu", Content = menu };
            Detail = new NavigationPage(new ContentPage());
        }
    }
}
