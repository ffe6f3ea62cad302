using Component.Contracts;
using DRALADEX.Core.Views.ControlCenter;
using DRALADEX.Navigation.Contracts;
using Microsoft.Maui.Controls;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Navigation by path in the started app.
/// </summary>
[Collection(nameof(StartedApp))]
public class NavigationTests(StartedApp app)
{
    [Fact]
    public async Task PopupPath_ShowsThePopupOverHome_AndBackClosesIt()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var navigation = BasicLocator.CurrentBasic.Resolve<INavigationService>();

        await app.Platform.NavigateAsync(DraladexViewPaths.ControlCenterPopup);

        await app.WaitForPageAsync<ControlCenterView>();
        Assert.True(await app.Platform.MainThread.InvokeOnMainThreadAsync(() => navigation.IsPageOnNavigationStack(DraladexViewPaths.ControlCenterPopup)));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => navigation.GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
        Assert.False(await app.Platform.MainThread.InvokeOnMainThreadAsync(() => navigation.IsPageOnNavigationStack(DraladexViewPaths.ControlCenterPopup)));
    }
}
