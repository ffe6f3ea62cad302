using Component.HearingAidConnection.Models;
using Component.HearingAidConnection.ViewModels;

namespace Component.HearingAidConnection.Views;

/// <summary>
/// Scans for hearing aids and lists those found; tapping one connects it.
/// </summary>
public class ScanPage : ContentPage
{
    public ScanPage(ScanPageViewModel viewModel)
    {
        BindingContext = viewModel;
        var scanButton = new Button();
        scanButton.SetBinding(Button.TextProperty, nameof(ScanPageViewModel.ButtonText));
        scanButton.SetBinding(Button.CommandProperty, nameof(ScanPageViewModel.StartScanCommand));
        var hearingAids = new CollectionView
        {
            SelectionMode = SelectionMode.Single,
            ItemTemplate = new DataTemplate(() =>
            {
                var name = new Label();
                name.SetBinding(Label.TextProperty, nameof(DiscoveryResult.Name));
                return name;
            })
        };
        hearingAids.SetBinding(ItemsView.ItemsSourceProperty, nameof(ScanPageViewModel.DiscoveredHearingAids));
        hearingAids.SelectionChanged += (_, args) =>
        {
            if (args.CurrentSelection.FirstOrDefault() is DiscoveryResult hearingAid)
            {
                viewModel.SelectCommand.Execute(hearingAid);
            }
        };
        Content = new VerticalStackLayout { Children = { scanButton, hearingAids } };
    }
}
