using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Component.Branding.Abstractions.Constants;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Maui.Views.Telecare;
using Component.Consent.ViewModels.Operational;
using Component.Contracts.Models;
using Component.Permission.Abstractions.Enums;
using Component.Telecare.Connection.MAUI.Views;
using Component.Telecare.Connection.Services.Interfaces;
using Component.Telecare.Connection.ViewModels;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using Maui.Essentials.Host;
using Microsoft.Maui.Devices;
using Telecare.Tests;
using GlobalConfigurationKeys = Component.Contracts.GlobalConfigurationKeys;
using IConfigurationService = Component.Contracts.IConfigurationService;

namespace Component.Telecare.Connection.Tests;

[Collection(nameof(StartedApp))]
public class ConnectionTests(StartedApp app)
{
    private static async Task<int> LoginsAsync() =>
        (await BackendAdmin.Client.GetFromJsonAsync<JsonObject>("/admin/store"))["Patients"][0]["Logins"]?.AsArray().Count ?? 0;

    private async Task<CodeEntryViewModel> ConnectWithAsync(string code)
    {
        var codeEntry = await TelecareSteps.EnterCodeAsync(app, code);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => codeEntry.ConnectToTelecareCommand.ExecuteAsync(null));
        return codeEntry;
    }

    [Fact]
    public async Task AWrongWebCode_ShowsTheUnauthorizedAlert_AndTheCodePageStays()
    {
        var logins = await LoginsAsync();
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;
        var codeEntry = await TelecareSteps.EnterCodeAsync(app, "48291");
        Assert.False(codeEntry.OkButtonEnabled);

        await ConnectWithAsync("000000");

        await TelecareSteps.AlertAsync(shownBefore, "HttpErrorMessages_UnauthorizedRequest_Title");
        Assert.IsType<CodeEntryPage>(await app.Platform.ShownPageAsync());
        Assert.Equal(logins, await LoginsAsync());
        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task Offline_TheConnectStopsBeforeAnyCall()
    {
        var logins = await LoginsAsync();
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;
        await TelecareSteps.OfflineAsync(async () =>
        {
            var codeEntry = await ConnectWithAsync(TelecareSteps.WebCode);

            Assert.True(codeEntry.OkButtonEnabled);
            await TelecareSteps.AlertAsync(shownBefore, LocalizationKeys.TelecareNoInternetTitle);
        });

        Assert.IsType<CodeEntryPage>(await app.Platform.ShownPageAsync());
        Assert.Equal(logins, await LoginsAsync());

        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task SetupAfterAConnection_FindsThePracticeByTheHearingAidsSerialNumbers_AndConnectsByThem()
    {
        await TelecareSteps.ConnectAsync(app);
        var foundation = TelecareSteps.Resolve<IFoundationConfigurationManager>();
        var pairing = foundation.PairingType;
        var logins = await LoginsAsync();
        try
        {
            foundation.PairingType = PairingType.Ble;
            await app.Platform.NavigateAsync(NavigationPaths.TelecareSetupPage);
            var setup = (TelecareSetupViewModel)(await app.WaitForPageAsync<TelecareSetupPage>()).BindingContext;
            _ = app.Platform.MainThread.InvokeOnMainThreadAsync(() => setup.SetupTelecareConnectionCommand.ExecuteAsync(null));
            await StartedApp.WaitAsync(async () => await app.Platform.ShownPageAsync() is ConsentPage or PracticeInfoPage);
            if (await app.Platform.ShownPageAsync() is ConsentPage consentPage)
            {
                await app.Platform.MainThread.InvokeOnMainThreadAsync(() => ((OperationalConsentSetupViewModel)consentPage.BindingContext).ConsentedCommand.ExecuteAsync(null));
            }

            var practice = (PracticeInfoViewModel)(await app.WaitForPageAsync<PracticeInfoPage>()).BindingContext;
            Assert.Equal(("Maren Holt", "Hörstudio Holt", "Lindenweg 12", "20095 Hamburg, DE"), (practice.HcpName, practice.PracticeName, practice.PracticeStreet, practice.PracticeCity));
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => practice.ConnectToTelecareCommand.ExecuteAsync(null));

            await app.WaitForPageAsync<HomePage>();
            Assert.Equal(logins + 1, await LoginsAsync());
            Assert.Equal(PairingType.Telecare, foundation.PairingType);
        }
        finally
        {
            foundation.PairingType = pairing;
        }
    }

    [Fact]
    public async Task DecliningTheConsentAskedAgainAtSetup_CancelsTheConnection_AndGoesBackHome()
    {
        var consent = TelecareSteps.Resolve<IConsentService>();
        var status = await consent.GetConsentStatus(ToggleFeatureConstantKeys.Telecare);
        var logins = await LoginsAsync();
        await consent.UpdateConsent(ToggleFeatureConstantKeys.Telecare, ConsentStatus.Revoked);
        try
        {
            await app.Platform.NavigateAsync(NavigationPaths.TelecareSetupPage);
            var setup = (TelecareSetupViewModel)(await app.WaitForPageAsync<TelecareSetupPage>()).BindingContext;
            _ = app.Platform.MainThread.InvokeOnMainThreadAsync(() => setup.SetupTelecareConnectionCommand.ExecuteAsync(null));
            var consentPage = await app.WaitForPageAsync<ConsentPage>();
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => ((OperationalConsentSetupViewModel)consentPage.BindingContext).DeniededCommand.ExecuteAsync(null));

            await app.WaitForPageAsync<HomePage>();
            Assert.Equal(ConsentStatus.Declined, await consent.GetConsentStatus(ToggleFeatureConstantKeys.Telecare));
            Assert.Equal(logins, await LoginsAsync());
        }
        finally
        {
            await consent.UpdateConsent(ToggleFeatureConstantKeys.Telecare, status);
        }
    }

    [Fact]
    public async Task TheEnvironmentPickedInItsPopup_SendsTheConnectionToThatEnvironment()
    {
        var configuration = TelecareSteps.Resolve<IConfigurationService>();
        var environment = await configuration.GetConfiguration(GlobalConfigurationKeys.Environment);
        var codeEntry = await TelecareSteps.EnterCodeAsync(app, TelecareSteps.WebCode);
        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await codeEntry.SelectEnvironmentCommand.ExecuteAsync(null);
                TelecareSteps.Resolve<EnvironmentSelectionViewModel>().SelectedEnvironment = "Staging";
            });

            await StartedApp.WaitAsync(async () => await configuration.GetConfiguration(GlobalConfigurationKeys.Environment) == global::Component.Contracts.Models.Environment.Staging);
            Assert.StartsWith("https://api.staging.example/", TelecareSteps.Resolve<IBackendUrlService>().PracticeInfoUrl);
        }
        finally
        {
            await configuration.SetConfiguration(GlobalConfigurationKeys.Environment, environment);
        }

        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task TheConnectionsButtonsTakeTheBrandsPrimaryColour()
    {
        Assert.True(await TelecareSteps.HoldsTheBrandsPrimaryColourAsync(app, "Connection.ButtonStyles_PrimaryButtonStyle_BackgroundColor"));
    }

    [Fact]
    public async Task OnIos_ThePermissionsAskedForLeaveOutBluetooth()
    {
        var device = (HostDeviceInfo)TelecareSteps.Resolve<IDeviceInfo>();
        device.Platform = DevicePlatform.iOS;
        try
        {
            var asked = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => TelecareSteps.Resolve<IPermissionService>().RequestPermissions());

            Assert.Equal(new[] { PermissionType.Camera, PermissionType.Location }, asked.Select(permission => permission.Type));
        }
        finally
        {
            device.Platform = DevicePlatform.Android;
        }
    }
}
