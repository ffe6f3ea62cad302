using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Extensions;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Maui.Views;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using DRALADEX.Maui.Tests;
using Mopups.Services;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using HomePage = DRALADEX.Maui.Views.Home.HomePage;

namespace Component.Telecare.AsyncRemoteFitting.Tests;

/// <summary>
/// The remote fitting's rules in the started app, connected to the professional over Telecare: which
/// page a fitting opens, and where the update stops, with the fitting the professional left on the
/// backend stand-in and the started app's fake hearing aids.
/// </summary>
[Collection(nameof(StartedApp))]
public class RemoteFittingTests(StartedApp app)
{
    [Fact]
    public async Task FittingPage_IsTheUpdatePageForANewFitting_AndTheErrorPageForADeletedOne()
    {
        var patient = await SendFittingAsync();
        var client = BasicLocator.CurrentBasic.Resolve<IAsyncWebClient>();

        Assert.True(await client.IsNewRemoteFittingAvailable());
        await OpenFittingPageAsync(NavigationSource.AppLink);
        var update = (NewUpdateAvailableViewModel)(await app.WaitForPageAsync<NewUpdateAvailablePage>()).BindingContext;
        Assert.False(update.IsNavigatedByNotification);
        await TelecareConnection.BackHomeAsync(app);

        (await BackendAdmin.Client.DeleteAsync($"/admin/patients/{patient}/fitting")).EnsureSuccessStatusCode();
        Assert.False(await client.IsNewRemoteFittingAvailable());
        await OpenFittingPageAsync(NavigationSource.InSettings);
        await LeaveErrorPageAsync(LocalizationKeys.ArfErrorPageFileUsedMessage);
    }

    [Fact]
    public async Task UpdateFromANotification_CanBeLeftForLater_WhichLeadsToTheControls()
    {
        await SendFittingAsync();
        await OpenFittingPageAsync(NavigationSource.Notification);
        var update = (NewUpdateAvailableViewModel)(await app.WaitForPageAsync<NewUpdateAvailablePage>()).BindingContext;
        Assert.True(update.IsNavigatedByNotification);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => update.ShowDismissDialogCommand.ExecuteAsync(null));
        var popup = await ShownPopupAsync();
        Assert.Equal(BasicLocator.CurrentBasic.Resolve<ILocalizationService>().GetLocalizedString(LocalizationKeys.ArfDismissUpdateTitle), popup.Title);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => popup.CancelCommand.ExecuteAsync(null));

        await app.WaitForPageAsync<HomePage>();
        Assert.Empty(MopupService.Instance.PopupStack);
    }

    [Fact]
    public async Task ConfirmedUpdate_StopsOnTheFirstFailedPrecondition_WithItsError()
    {
        var patient = await SendFittingAsync();
        var consent = BasicLocator.CurrentBasic.Resolve<IConsentService>();
        try
        {
            await consent.UpdateConsent("Telecare", ConsentStatus.Declined);
            await ConfirmUpdateAsync<ErrorPage>();
            await LeaveErrorPageAsync(LocalizationKeys.ArfErrorPageTelecareNotEnabledMessage);
        }
        finally
        {
            await consent.UpdateConsent("Telecare", ConsentStatus.Consented);
        }

        (await BackendAdmin.Client.PutAsJsonAsync($"/admin/patients/{patient}/fitting", new JsonObject { ["SerialNumbers"] = new JsonObject(), ["LeftFapiRequest"] = null })).EnsureSuccessStatusCode();
        await ConfirmUpdateAsync<ErrorPage>();
        await LeaveErrorPageAsync(LocalizationKeys.ArfErrorPageFileInvalidMessage);

        (await BackendAdmin.Client.DeleteAsync($"/admin/patients/{patient}/fitting")).EnsureSuccessStatusCode();
        await ConfirmUpdateAsync<ErrorPage>();
        await LeaveErrorPageAsync(LocalizationKeys.ArfErrorPageFileNotFoundMessage);
    }

    [Fact]
    public async Task Tuning_RefusesHearingAidsThatDoNotMatchTheFile_OrAreLowOnBattery_OrNotConnected()
    {
        var hearingSystem = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var battery = (FakeBatteryExtension)hearingSystem.GetExtension<IBatteryExtension>();
        var deviceState = (FakeDeviceStateExtension)hearingSystem.DeviceState();
        var charge = (await battery.GetBatteryLevelAsync(Side.Right, CancellationToken.None)).Percentage;
        var patient = await SendFittingAsync("OTHER");
        try
        {
            await ExpectTuningErrorAsync(LocalizationKeys.ArfErrorPageSerialNumberMissMatchedMessage);

            await SendFittingAsync();
            await battery.SetBatteryPercentage(ReceiverSide.Right, 25);
            await ExpectTuningErrorAsync(LocalizationKeys.ArfErrorPageBatteryPercentageNotEnoughMessage);

            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
            await ExpectTuningErrorAsync(LocalizationKeys.ArfErrorPageHearingAidsNotConnectedMessage);
        }
        finally
        {
            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Connected);
            await battery.SetBatteryPercentage(ReceiverSide.Right, charge);
        }

        var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
        Assert.False((bool)store["Patients"].AsArray().Single(stored => (string)stored["PatientUuid"] == patient)["Fitting"]["MetaData"]["FittingApplied"]);
    }

    /// <summary>
    /// Connects the app to the professional, who then leaves a fitting for the connected hearing aids,
    /// one setting a side, with the left serial number given or the hearing aid's; gives the patient's id.
    /// </summary>
    private async Task<string> SendFittingAsync(string leftSerialNumber = null)
    {
        await TelecareConnection.ConnectAsync(app);
        var patient = await TelecareConnection.PatientUuidAsync(app);
        var information = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem.DiscoveryInformation();
        var request = JsonNode.Parse("""
            {"Data":{"Slot1":{"Data":[{"Identity":{"Service":3,"Identifier":7,"Mode":"Write"},"Value":{"BitCount":8,"Value":5},
            "RequestStream":"AQI=","AnswerStream":"","ErrorCode":null}],"ProgramNumber":1,"WorkingMode":"Default"}}}
            """);
        var file = new JsonObject
        {
            ["SerialNumbers"] = new JsonObject { ["Left"] = leftSerialNumber ?? information.GetSerialNumber(Side.Left), ["Right"] = information.GetSerialNumber(Side.Right) },
            ["LeftFapiRequest"] = request,
            ["RightFapiRequest"] = request.DeepClone(),
        };
        (await BackendAdmin.Client.PutAsJsonAsync($"/admin/patients/{patient}/fitting", file)).EnsureSuccessStatusCode();
        return patient;
    }

    private Task OpenFittingPageAsync(NavigationSource source) =>
        app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationActionService>().NavigateToFittingPageAsync(source));

    private static async Task<UpdateInfoPopupViewModel> ShownPopupAsync()
    {
        UpdateInfoPopupViewModel popup = null;
        await StartedApp.WaitAsync(() => Task.FromResult((popup = MopupService.Instance.PopupStack.LastOrDefault()?.Content?.BindingContext as UpdateInfoPopupViewModel) != null));
        return popup;
    }

    /// <summary>
    /// Opens the update page, confirms its update popup and gives the view model of the page it leads to.
    /// </summary>
    private async Task<object> ConfirmUpdateAsync<TPage>() where TPage : Microsoft.Maui.Controls.Page
    {
        await app.Platform.NavigateAsync(NavigationPaths.NewUpdateAvailablePage);
        var update = (NewUpdateAvailableViewModel)(await app.WaitForPageAsync<NewUpdateAvailablePage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => update.ShowUpdatePopupCommand.ExecuteAsync(null));
        var popup = await ShownPopupAsync();
        _ = app.Platform.MainThread.InvokeOnMainThreadAsync(() => popup.ConfirmCommand.ExecuteAsync(null));
        return (await app.WaitForPageAsync<TPage>()).BindingContext;
    }

    /// <summary>
    /// The confirmed update stops on the tuning page with the error's message; back to the controls.
    /// </summary>
    private async Task ExpectTuningErrorAsync(string messageKey)
    {
        var tuning = (AsyncRemoteTuningViewModel)await ConfirmUpdateAsync<AsyncRemoteTuningPage>();
        await StartedApp.WaitAsync(() => Task.FromResult(tuning.IsErrored && tuning.LocalizedMessageKey == messageKey));
        await TelecareConnection.BackHomeAsync(app);
    }

    /// <summary>
    /// The shown error page tells the error's message, and its button leads back to the controls.
    /// </summary>
    private async Task LeaveErrorPageAsync(string messageKey)
    {
        var error = (ErrorViewModel)(await app.WaitForPageAsync<ErrorPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(error.LocalizedMessageKey == messageKey));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => error.ConfirmCommand.ExecuteAsync(null));
        await app.WaitForPageAsync<HomePage>();
    }
}
