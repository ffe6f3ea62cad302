using Component.HearingAidConnection.Abstractions;
using DRALADEX.Core.ViewModels.Setup;
using DRALADEX.Core.Views.LowBatteryIntervals;
using DRALADEX.Core.Views.PowerOnDelays;
using DRALADEX.Core.Views.Setup;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Sidebar.Models.Utilities;
using DRALADEX.Sidebar.Viewmodels;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The sidebar's settings of the started app, opened from the hearing-aid settings page, written to
/// the connected fake hearing aids.
/// </summary>
[Collection(nameof(StartedApp))]
public class SidebarSettingsTests(StartedApp app)
{
    private static IHearingSystem HearingSystem => BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    [Fact]
    public async Task PowerOnDelayRowTap_WritesTheFakesDelay_AndReturnsToTheSettings()
    {
        var settings = await OpenSettingsAsync();

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => settings.Items.Single(item => item.SettingsCellId == SettingsCellId.PowerOnDelay).MenuItemFunc());
        var delays = (PowerOnDelayViewModel)(await app.WaitForPageAsync<PowerOnDelays>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => delays.SelectedItem = delays.IntervalList.Single(item => item.SettingsCellId == SettingsCellId.PowerOnDelayInterval3));

        await app.WaitForPageAsync<HearingAidSettingsPage>();
        Assert.Equal(Delay.Long, await HearingSystem.Battery().GetPowerOnDelayAsync(Side.Left));
        Assert.Equal(Delay.Long, await HearingSystem.Battery().GetPowerOnDelayAsync(Side.Right));
        await BackHomeAsync();
    }

    [Fact]
    public async Task LowBatteryRowTap_WritesTheFakesBeepInterval()
    {
        var settings = await OpenSettingsAsync();

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => settings.Items.Single(item => item.SettingsCellId == SettingsCellId.LowBatteryInterval).MenuItemFunc());
        var intervals = (LowBatteryIntervalViewModel)(await app.WaitForPageAsync<LowBatteryInterval>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => intervals.SelectedItem = intervals.IntervalList.Single(item => item.SettingsCellId == SettingsCellId.LowBatteryInterval5));

        await app.WaitForPageAsync<HearingAidSettingsPage>();
        Assert.Equal(BeepInterval.FiveMinutes, await HearingSystem.Battery().GetLowBatteryBeepIntervalAsync(HearingSystem.MasterSide));
        await BackHomeAsync();
    }

    private async Task<HearingAidSettingsPageViewModel> OpenSettingsAsync()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.HearingAidSettingsPage);
        var settings = (HearingAidSettingsPageViewModel)(await app.WaitForPageAsync<HearingAidSettingsPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(settings.Items.Any(item => item.SettingsCellId == SettingsCellId.UnpairTvSound)));
        return settings;
    }

    private async Task BackHomeAsync()
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<Component.Contracts.INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }
}
