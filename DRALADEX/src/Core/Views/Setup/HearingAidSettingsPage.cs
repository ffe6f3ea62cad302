using DRALADEX.Core.ViewModels.Setup;
using DRALADEX.Sidebar.Models;

namespace DRALADEX.Core.Views.Setup;

/// <summary>
/// The hearing-aid settings: a list of the settings; tapping one opens it.
/// </summary>
public class HearingAidSettingsPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public HearingAidSettingsPage(HearingAidSettingsPageViewModel viewModel)
    {
        BindingContext = viewModel;
        var settings = new CollectionView
        {
            SelectionMode = SelectionMode.Single,
            ItemTemplate = new DataTemplate(() =>
            {
                var text = new Label();
                text.SetBinding(Label.TextProperty, $"{nameof(SettingsListModel.SettingsItemData)}.{nameof(SettingsItemData.SettingsCellLeftText)}");
                return text;
            })
        };
        settings.SetBinding(ItemsView.ItemsSourceProperty, nameof(HearingAidSettingsPageViewModel.Items));
        settings.SelectionChanged += (_, args) =>
        {
            if (args.CurrentSelection.FirstOrDefault() is SettingsListModel { MenuItemFunc: not null } item)
            {
                settings.SelectedItem = null;
                item.MenuItemFunc();
            }
        };
        Content = settings;
    }
}
