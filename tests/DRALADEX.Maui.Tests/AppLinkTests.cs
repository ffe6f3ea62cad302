using Component.Contracts.Models;
using Component.Telecare.AsyncRemoteFitting.Maui.Views;
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using DRALADEX.Core.Services.Bootstrapper;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Locator.Basic;
using Intent = Android.Content.Intent;
using Uri = Android.Net.Uri;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Links the platform hands to the started app's activity.
/// </summary>
[Collection(nameof(StartedApp))]
public class AppLinkTests(StartedApp app)
{
    [Fact]
    public async Task LinkOtherThanTheAppsFittingLink_OrForAnotherPairingType_DoesNothing()
    {
        var home = await app.WaitForPageAsync<HomePage>();
        var configuration = BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>();
        var pairingType = configuration.PairingType;
        var fittingLink = $"https://links.example/fitting/{AppRecordConfig.AppRecord}";
        try
        {
            configuration.PairingType = PairingType.AsyncronousRemoteFittingUser;
            await HandLinkAsync("https://links.example/other/page");
            configuration.PairingType = PairingType.Ble;
            await HandLinkAsync(fittingLink);
            await Task.Delay(500);
            Assert.Same(home, await app.Platform.ShownPageAsync());
        }
        finally
        {
            configuration.PairingType = pairingType;
        }
    }

    [Fact]
    public async Task FittingLink_ForAnAsyncRemoteFittingUser_OpensTheFittingPage()
    {
        await TelecareConnection.ConnectAsync(app);
        await AsyncRemoteFittingTests.SendFittingAsync(app);
        var configuration = BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>();
        var pairingType = configuration.PairingType;
        try
        {
            configuration.PairingType = PairingType.AsyncronousRemoteFittingUser;
            await HandLinkAsync($"https://links.example/fitting/{AppRecordConfig.AppRecord}");
            var update = (NewUpdateAvailableViewModel)(await app.WaitForPageAsync<NewUpdateAvailablePage>()).BindingContext;
            Assert.False(update.IsNavigatedByNotification);
        }
        finally
        {
            configuration.PairingType = pairingType;
        }

        await TelecareConnection.BackHomeAsync(app);
    }

    private Task HandLinkAsync(string link) =>
        app.Platform.MainThread.InvokeOnMainThreadAsync(() => app.Platform.Activity.DeliverNewIntent(new Intent(Intent.ActionView, Uri.Parse(link))));
}
