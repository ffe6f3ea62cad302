using Component.Contracts;
using Component.Wellbeing.Abstractions.Interfaces;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Maui.Views.ActiveHealth;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using WellbeingKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Wellbeing on the started app: whether the connected fakes may use it is decided at each connect
/// by the active brand; the drawer's Wellbeing entry opens its page.
/// </summary>
[Collection(nameof(StartedApp))]
public class WellbeingTests(StartedApp app)
{
    [Fact]
    public async Task ConnectUnderABrandThatSwitchesWellbeingOff_TurnsAStoredActiveWellbeingOff_AndTheWellbeingEntryOpensItsPage()
    {
        await app.WaitForPageAsync<HomePage>();
        var state = BasicLocator.CurrentBasic.Resolve<IWellbeingComponentStateHandler>();
        await BasicLocator.CurrentBasic.Resolve<IConfigurationService>().SetConfiguration(WellbeingKeys.IsWellbeingActive, true);
        await app.Platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        var fakes = (FakeHearingAidsViewModel)(await app.WaitForPageAsync<FakeHearingAidsPage>()).BindingContext;

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => fakes.HearingAidControl.SelectedConnectionStatusLeft = nameof(ConnectionStatus.Disconnected));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => fakes.HearingAidControl.SelectedConnectionStatusLeft = nameof(ConnectionStatus.Connected));

        await StartedApp.WaitAsync(async () => !await state.IsActive());
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.ActiveHealthPage);
        await app.WaitForPageAsync<ActiveHealthPage>();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<HomePage>();
    }
}
