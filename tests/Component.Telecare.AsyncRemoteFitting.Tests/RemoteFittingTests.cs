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
using Component.Telecare.AsyncRemoteFitting.Tests.App;
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using DRALADEX.Maui.Tests;
using Microsoft.Maui.Controls;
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
        var patient = await RemoteFitting.SendFittingAsync(app);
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
    public async Task ConfirmedUpdate_StopsOnTheFirstFailedPrecondition_WithItsError()
    {
        var patient = await RemoteFitting.SendFittingAsync(app);
        var consent = BasicLocator.CurrentBasic.Resolve<IConsentService>();
        try
        {
            await consent.UpdateConsent("Telecare", ConsentStatus.Declined);
            await RemoteFitting.ConfirmUpdateAsync<ErrorPage>(app);
            await LeaveErrorPageAsync(LocalizationKeys.ArfErrorPageTelecareNotEnabledMessage);
        }
        finally
        {
            await consent.UpdateConsent("Telecare", ConsentStatus.Consented);
        }

        (await BackendAdmin.Client.PutAsJsonAsync($"/admin/patients/{patient}/fitting", new JsonObject { ["SerialNumbers"] = new JsonObject(), ["LeftFapiRequest"] = null })).EnsureSuccessStatusCode();
        await RemoteFitting.ConfirmUpdateAsync<ErrorPage>(app);
        await LeaveErrorPageAsync(LocalizationKeys.ArfErrorPageFileInvalidMessage);

        (await BackendAdmin.Client.DeleteAsync($"/admin/patients/{patient}/fitting")).EnsureSuccessStatusCode();
        await RemoteFitting.ConfirmUpdateAsync<ErrorPage>(app);
        await LeaveErrorPageAsync(LocalizationKeys.ArfErrorPageFileNotFoundMessage);
    }

    [Fact]
    public async Task Tuning_RefusesHearingAidsThatDoNotMatchTheFile_OrAreLowOnBattery_OrNotConnected()
    {
        var hearingSystem = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var battery = (FakeBatteryExtension)hearingSystem.GetExtension<IBatteryExtension>();
        var deviceState = (FakeDeviceStateExtension)hearingSystem.DeviceState();
        var charge = (await battery.GetBatteryLevelAsync(Side.Right, CancellationToken.None)).Percentage;
        var patient = await RemoteFitting.SendFittingAsync(app, "OTHER");
        try
        {
            await ExpectTuningErrorAsync(LocalizationKeys.ArfErrorPageSerialNumberMissMatchedMessage);

            await RemoteFitting.SendFittingAsync(app);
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

    private Task OpenFittingPageAsync(NavigationSource source) =>
        app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationActionService>().NavigateToFittingPageAsync(source));

    /// <summary>
    /// The confirmed update stops on the tuning page with the error's message; back to the controls.
    /// </summary>
    private async Task ExpectTuningErrorAsync(string messageKey)
    {
        var tuning = (AsyncRemoteTuningViewModel)(await RemoteFitting.ConfirmUpdateAsync<AsyncRemoteTuningPage>(app)).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(tuning.IsErrored && tuning.LocalizedMessageKey == messageKey));
        await TelecareConnection.BackHomeAsync(app);
    }

    /// <summary>
    /// The shown error page tells the error's message, and its button leads back to the controls.
    /// </summary>
    private async Task LeaveErrorPageAsync(string messageKey)
    {
        var page = await app.WaitForPageAsync<ErrorPage>();
        var message = BasicLocator.CurrentBasic.Resolve<ILocalizationService>().GetLocalizedString(messageKey);
        var elements = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => page.GetVisualTreeDescendants().OfType<VisualElement>().ToArray());
        var label = elements.OfType<Label>().Single(element => element.AutomationId == "TA-AsyncErrorPageMessage1");
        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() => label.Text == message));
        var button = elements.OfType<Button>().Single(element => element.AutomationId == "TA-AsyncErrorPageButton");
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => button.Command.Execute(null));
        await app.WaitForPageAsync<HomePage>();
    }
}
