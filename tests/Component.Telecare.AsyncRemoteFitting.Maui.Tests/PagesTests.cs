using Component.HearingAidConnection.Abstractions;
using Component.Contracts;
using Component.HearingAidSimulation.Extensions;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Maui.Views;
using Component.Telecare.AsyncRemoteFitting.Maui.Views.CustomControls;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Tests.App;
using DRALADEX.Maui.Tests;
using Mopups.Services;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using HomePage = DRALADEX.Maui.Views.Home.HomePage;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Tests;

/// <summary>
/// The remote fitting's pages as the started app shows them: their resources, buttons and texts.
/// </summary>
[Collection(nameof(StartedApp))]
public class PagesTests(StartedApp app)
{
    private static string Translated(string key) => BasicLocator.CurrentBasic.Resolve<ILocalizationService>().GetLocalizedString(key);

    private Task<T[]> Find<T>(Element page) where T : VisualElement =>
        app.Platform.MainThread.InvokeOnMainThreadAsync(() => page.GetVisualTreeDescendants().OfType<T>().ToArray());

    private async Task<T> Find<T>(Element page, string automationId) where T : VisualElement =>
        (await Find<T>(page)).Single(element => element.AutomationId == automationId);

    private async Task<Page> ShownPopupAsync()
    {
        await RemoteFitting.ShownPopupAsync();
        return MopupService.Instance.PopupStack.Last();
    }

    private Task Press(Button button) => app.Platform.MainThread.InvokeOnMainThreadAsync(() => button.Command.Execute(null));

    [Fact]
    public async Task Resources_BringTheBrandColoursAndTheStylesThePagesName()
    {
        await app.WaitForPageAsync<HomePage>();
        var primary = (await BasicLocator.CurrentBasic.Resolve<Component.Branding.Abstractions.IBrandingService>().GetColorPalette()).BrandPalette.PrimaryBase;

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            Assert.True(Application.Current.Resources.TryGetValue("AsyncRemoteFitting.ButtonStyles_PrimaryButtonStyle_BackgroundColor", out var applied));
            Assert.Equal(new Color(primary.R, primary.G, primary.B, primary.A), applied);
            foreach (var key in new[] { "AsyncRemoteFitting.PrimaryButtonStyle", "AsyncRemoteFitting.SecondaryButtonStyle", "AsyncRemoteFitting.HeaderLabelStyle", "AsyncRemoteFitting.RemoteTuningStatusLabelStyle" })
            {
                Assert.True(Application.Current.Resources.TryGetValue(key, out var style), key);
                Assert.IsType<Style>(style);
            }
        });
    }

    [Fact]
    public async Task UpdatePage_ItsButtonOpensTheUpdatePopup_AndFromANotificationBackOffersToUpdateLater()
    {
        await RemoteFitting.SendFittingAsync(app);
        var navigation = BasicLocator.CurrentBasic.Resolve<INavigationActionService>();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => navigation.NavigateToFittingPageAsync(NavigationSource.InSettings));
        var page = await app.WaitForPageAsync<NewUpdateAvailablePage>();

        Assert.False((await Find<Button>(page, "TA-btnUpdateLater")).IsVisible);
        Assert.False(await app.Platform.MainThread.InvokeOnMainThreadAsync(page.SendBackButtonPressed));
        await Press(await Find<Button>(page, "TA-btnUpdateSettings"));
        var popup = await ShownPopupAsync();
        Assert.Equal(Translated(LocalizationKeys.ArfUpdateHaSettingTitle), (await Find<Label>(popup, "TA-PopupHeader")).Text);
        await Press(await Find<Button>(popup, "TA-PopupButton1"));
        await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Count == 0));
        await TelecareConnection.BackHomeAsync(app);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => navigation.NavigateToFittingPageAsync(NavigationSource.Notification));
        page = await app.WaitForPageAsync<NewUpdateAvailablePage>();
        await StartedApp.WaitAsync(async () => (await Find<Button>(page, "TA-btnUpdateLater")).IsVisible);
        Assert.True(await app.Platform.MainThread.InvokeOnMainThreadAsync(page.SendBackButtonPressed));
        popup = await ShownPopupAsync();
        Assert.Equal(Translated(LocalizationKeys.ArfDismissUpdateTitle), (await Find<Label>(popup, "TA-PopupHeader")).Text);
        Assert.Equal(StackOrientation.Vertical, (await Find<StackLayout>(popup)).Single().Orientation);
        var later = await Find<Button>(popup, "TA-PopupButton1");
        Assert.Equal(Translated(LocalizationKeys.ArfUpdateLaterButtonText), later.Text);
        await Press(later);

        await app.WaitForPageAsync<HomePage>();
        Assert.Empty(MopupService.Instance.PopupStack);
    }

    [Fact]
    public async Task TuningPage_ShowsEachHearingAidsConnection_AndItsErrorWithRetry()
    {
        var deviceState = (FakeDeviceStateExtension)BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem.DeviceState();
        await RemoteFitting.SendFittingAsync(app);
        deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
        try
        {
            var page = await RemoteFitting.ConfirmUpdateAsync<AsyncRemoteTuningPage>(app);
            var message = Translated(LocalizationKeys.ArfErrorPageHearingAidsNotConnectedMessage);
            await StartedApp.WaitAsync(async () => (await Find<Label>(page)).Any(label => label.Text == message));
            var sides = await Find<RemoteTuningView>(page);

            Assert.Equal(new[] { Translated(LocalizationKeys.Left), Translated(LocalizationKeys.StatusWindowBluetoothDisconnected), "-" }, await Texts(sides[0]));
            Assert.Equal(new[] { Translated(LocalizationKeys.Right), Translated(LocalizationKeys.BluetoothConnected), "-" }, await Texts(sides[1]));
            Assert.True((await Find<Button>(page, "TA-AsyncRetryButton")).IsVisible);
            Assert.False((await Find<Button>(page, "TA-AsyncGoToControlsButton")).IsVisible);
        }
        finally
        {
            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Connected);
            await TelecareConnection.BackHomeAsync(app);
        }
    }

    /// <summary>
    /// A side's name, connection and update, as its labels show them (the hearing aid's icon left out).
    /// </summary>
    private async Task<string[]> Texts(RemoteTuningView side) =>
        (await Find<Label>(side)).Select(label => label.Text).Where(text => text != "\uE116").ToArray();
}
