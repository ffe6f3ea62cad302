using System.Globalization;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Enums;
using Component.Branding.Abstractions.Models;
using Component.Branding.Maui.Service;
using Component.Contracts;
using Component.Core.MAUI.Services;
using Component.Core.Navigation;
using Component.Telecare.AsyncRemoteFitting.Maui.Views;
using Component.Telecare.AsyncRemoteFitting.Maui.Views.CustomControls;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Tests.App;
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using NSubstitute;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using Telecare.Tests;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using MauiStartup = Component.Telecare.AsyncRemoteFitting.Maui.Startup;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Tests;

public sealed class PagesTests : IDisposable
{
    private readonly TestApp _app = new();
    private readonly IBrandingService _branding = Substitute.For<IBrandingService>();
    private readonly Application _application;

    public PagesTests()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        _application = new Application();
        var services = new ServiceCollection();
        MauiStartup.ConfigureServices(services);
        services.AddSingleton<IViewRepository, ViewRepository>();
        services.AddSingleton<IColorMapper, ColorMapper>();
        services.AddSingleton(_branding);
        _app.Container.Populate(services);
        MauiStartup.Configure((IServiceProvider)_app.Container);
    }

    public void Dispose() => _app.Dispose();

    private async Task<T> Open<T>(string path) => await _app.Resolve<IViewRepository>().Retrieve<T>(path);

    private static T Find<T>(Element page, string automationId) where T : VisualElement =>
        page.GetVisualTreeDescendants().OfType<T>().Single(element => element.AutomationId == automationId);

    private static string[] Texts(RemoteTuningView view) => view.GetVisualTreeDescendants().OfType<Label>().Skip(2).Select(label => label.Text).ToArray();

    [Fact]
    public async Task Resources_BringTheBrandColoursAndTheStylesThePagesName()
    {
        var palette = new ColorPalette { BrandPalette = new BrandPalette { PrimaryBase = System.Drawing.Color.FromArgb(255, 7, 8, 9) } };
        _branding.GetBrandInfo().Returns(new BrandInfo { DisplayId = BrandDisplayId.Evvidor });
        _branding.GetColorPalette().Returns(palette);

        await MauiStartup.LoadResources();

        Assert.True(_application.Resources.TryGetValue("AsyncRemoteFitting.ButtonStyles_PrimaryButtonStyle_BackgroundColor", out var primary));
        Assert.Equal(new Color(7, 8, 9), primary);
        foreach (var key in new[] { "AsyncRemoteFitting.PrimaryButtonStyle", "AsyncRemoteFitting.SecondaryButtonStyle", "AsyncRemoteFitting.HeaderLabelStyle", "AsyncRemoteFitting.RemoteTuningStatusLabelStyle" })
        {
            Assert.True(_application.Resources.TryGetValue(key, out var style), key);
            Assert.IsType<Style>(style);
        }
    }

    [Fact]
    public async Task UpdatePage_ItsButtonOpensTheUpdatePopup_AndFromANotificationBackAsksBeforeLeaving()
    {
        var before = DateTime.Now.ToString("d", CultureInfo.CurrentUICulture);
        var page = await Open<NewUpdateAvailablePage>(NavigationPaths.NewUpdateAvailablePage);
        var viewModel = Assert.IsType<NewUpdateAvailableViewModel>(page.BindingContext);
        Assert.Same(_app.Resolve<NewUpdateAvailableViewModel>(), viewModel);
        var date = page.GetVisualTreeDescendants().OfType<Label>().Single(label => label.Text == before || label.Text == DateTime.Now.ToString("d", CultureInfo.CurrentUICulture));
        Assert.Equal("[Arf_RemoteFineTuning_Title]", page.Title);

        await viewModel.OnNavigatedTo(new NavigationParameters { { "NavigationSource", NavigationSource.InSettings } });
        Assert.False(Find<Button>(page, "TA-btnUpdateLater").IsVisible);
        Assert.False(page.SendBackButtonPressed());
        Find<Button>(page, "TA-btnUpdateSettings").Command.Execute(null);
        var popup = Assert.IsType<UpdateInfoPopupViewModel>(Assert.Single(_app.Host.Popups).ViewModel);
        Assert.Equal("[Arf_UpdateHaSetting_Title]", popup.Title);

        await viewModel.OnNavigatedTo(new NavigationParameters { { "NavigationSource", NavigationSource.Notification } });
        Assert.True(Find<Button>(page, "TA-btnUpdateLater").IsVisible);
        Assert.True(page.SendBackButtonPressed());
        Assert.Equal(2, _app.Host.Popups.Count);
        Assert.Equal("[Arf_DismissUpdate_Title]", popup.Title);
    }

    [Fact]
    public async Task UpdatePopup_ShowsItsViewModelsTexts_AndItsButtonsRunItsCommands()
    {
        var popupView = await Open<UpdateInfoPopup>(NavigationPaths.UpdatePopUpPage);
        var popup = Assert.IsType<UpdateInfoPopupViewModel>(popupView.BindingContext);
        popup.ShowAsDismissPopup();

        Assert.Equal("[Arf_DismissUpdate_Title]", Find<Label>(popupView, "TA-PopupHeader").Text);
        Assert.Equal(StackOrientation.Vertical, popupView.GetVisualTreeDescendants().OfType<StackLayout>().Single().Orientation);
        var later = Find<Button>(popupView, "TA-PopupButton1");
        Assert.Equal("[Arf_UpdateLater_Button_Text]", later.Text);
        later.Command.Execute(null);

        Assert.Equal(new[] { "RemovePopup", "PostFittingPage" }, _app.Host.Actions);
    }

    [Fact]
    public async Task ErrorPage_ShowsTheTranslatedMessageOfTheError_AndItsButtonLeadsToTheControls()
    {
        var page = await Open<ErrorPage>(NavigationPaths.ErrorPage);
        await ((ErrorViewModel)page.BindingContext).OnNavigatedTo(new NavigationParameters { { "ErrorType", ErrorType.InvalidFormat } });

        Assert.Equal("[Arf_ErrorPage_File_Invalid_Message]", Find<Label>(page, "TA-AsyncErrorPageMessage1").Text);
        var button = Find<Button>(page, "TA-AsyncErrorPageButton");
        Assert.Equal("[Arf_GoToControls]", button.Text);
        button.Command.Execute(null);
        Assert.Equal(new[] { "PostFittingPage" }, _app.Host.Actions);
    }

    [Fact]
    public async Task TuningPage_ShowsEachHearingAidsConnectionAndUpdate_AndAnErrorWithRetry()
    {
        var hearingSystem = await _app.PairFakeHearingAidsAsync();
        var page = await Open<AsyncRemoteTuningPage>(NavigationPaths.AsyncRemoteTuningPage);
        var tuning = Assert.IsType<AsyncRemoteTuningViewModel>(page.BindingContext);
        _ = new Window(page) { Parent = _application };
        page.SendAppearing();
        var sides = page.GetVisualTreeDescendants().OfType<RemoteTuningView>().ToArray();

        Assert.All(sides, side => Assert.True(side.IsVisible));
        Assert.Equal(new[] { "[Bluetooth_Connected]", "-" }, Texts(sides[0]));
        Assert.Equal("[Right]", sides[1].GetVisualTreeDescendants().OfType<Label>().First().Text);

        var deviceState = (Component.HearingAidSimulation.Extensions.FakeDeviceStateExtension)hearingSystem.DeviceState();
        deviceState.SetConnectionStatus(RENBEVIA.Foundation.Shared.Abstractions.Models.ReceiverSide.Left, ConnectionStatus.Disconnected);
        tuning.LeftHaFittingStatus = FittingStatus.Updating;
        tuning.RightHaFittingStatus = FittingStatus.Updated;
        Assert.Equal(new[] { "[StatusWindow_BluetoothDisconnected]", "[Wellbeing_Updating]" }, Texts(sides[0]));
        Assert.Equal(new[] { "[Bluetooth_Connected]", "[Updated]" }, Texts(sides[1]));

        tuning.LocalizedMessageKey = LocalizationKeys.ArfErrorPageHearingAidsNotConnectedMessage;
        tuning.IsErrored = true;
        Assert.Contains(page.GetVisualTreeDescendants().OfType<Label>(), label => label.Text == "[Arf_Error_Page_HearingAidsNotConnected_Message]");
        Assert.True(Find<Button>(page, "TA-AsyncRetryButton").IsVisible);
        Assert.False(Find<Button>(page, "TA-AsyncGoToControlsButton").IsVisible);
    }
}
