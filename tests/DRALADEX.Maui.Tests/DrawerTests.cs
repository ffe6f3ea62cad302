using DRALADEX.Core.Views.Setup;
using DRALADEX.Navigation.MainDrawer;
using DRALADEX.Maui.Views.Home;
using Microsoft.Maui.Controls;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The started app's drawer, the root page of its navigation.
/// </summary>
[Collection(nameof(StartedApp))]
public class DrawerTests(StartedApp app)
{
    [Fact]
    public async Task DrawerItemTap_OpensItsTopPage()
    {
        await app.WaitForPageAsync<HomePage>();
        var drawer = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => (MainDrawerPageViewModel)Application.Current.Windows[0].Page.BindingContext);
        var items = drawer.MasterPageViewModel.Items;

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => drawer.MasterPageViewModel.SelectedItem = items.Single(item => item.Title == "Hearing aid settings"));
        await app.WaitForPageAsync<HearingAidSettingsPage>();

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => drawer.MasterPageViewModel.SelectedItem = items.Single(item => item.Title == "Home"));
        await app.WaitForPageAsync<HomePage>();
    }
}
