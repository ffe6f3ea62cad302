using DRALADEX.Core.ViewModels.Setup;
using DRALADEX.Core.Views.Setup;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Sidebar.Models.Utilities;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The hearing-aid settings of the started app with the fake hearing aids connected.
/// </summary>
[Collection(nameof(StartedApp))]
public class SidebarTests(StartedApp app)
{
    [Fact]
    public async Task HearingAidSettingsListTheSidebarsPages()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.HearingAidSettingsPage);
        var settings = (HearingAidSettingsPageViewModel)(await app.WaitForPageAsync<HearingAidSettingsPage>()).BindingContext;

        await StartedApp.WaitAsync(() => Task.FromResult(settings.Items.Any(item => item.SettingsCellId == SettingsCellId.UnpairTvSound)));
        Assert.Equal([SettingsCellId.LowBatteryInterval, SettingsCellId.PowerOnDelay, SettingsCellId.HandsFree, SettingsCellId.CallControl, SettingsCellId.UnpairTvSound],
            settings.Items.Select(item => item.SettingsCellId).Where(id => id != SettingsCellId.FlightMode));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => RENBEVIA.Foundation.Locator.Basic.BasicLocator.CurrentBasic.Resolve<Component.Contracts.INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }
}
