using System.Net;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Tests.App;
using Component.Telecare.AsyncRemoteFitting.Utils;
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using DryIoc;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.Telecare.AsyncRemoteFitting.Tests;

public class RemoteFittingTests
{
    private const string MetaData = "/api/asyncRemoteFitting/patient-1/meta-data";
    private const string Fitting = "/api/asyncremotefitting/patient-1";

    private static string FittingFile(string leftSerialNumber = "FAKE0001L") =>
        "{\"SerialNumbers\":{\"Left\":\"" + leftSerialNumber + "\",\"Right\":\"FAKE0001R\"}," +
        "\"LeftFapiRequest\":{\"Data\":{\"Slot1\":{\"Data\":[{\"Identity\":{\"Service\":3,\"Identifier\":7,\"Mode\":\"Write\"}," +
        "\"Value\":{\"BitCount\":8,\"Value\":5},\"RequestStream\":\"AQI=\",\"AnswerStream\":\"\",\"ErrorCode\":null}],\"ProgramNumber\":1,\"WorkingMode\":\"Default\"}}}," +
        "\"RightFapiRequest\":{\"Data\":{\"Slot1\":{\"Data\":[{\"Identity\":{\"Service\":3,\"Identifier\":8,\"Mode\":\"Write\"}," +
        "\"Value\":{\"BitCount\":4,\"Values\":[1,2]},\"RequestStream\":\"AQI=\",\"AnswerStream\":\"\",\"ErrorCode\":1}],\"ProgramNumber\":1,\"WorkingMode\":\"Default\"}}}}";

    private static string Meta(bool applied, bool deleted) =>
        $"{{\"PatientUuid\":\"{Guid.NewGuid()}\",\"BlobName\":\"b\",\"FittingApplied\":{applied.ToString().ToLower()},\"FittingDeleted\":{deleted.ToString().ToLower()}}}";

    private static T Parameter<T>(INavigationParameters parameters, string key) => parameters.GetValue<T>(key);

    [Fact]
    public async Task NavigateToFittingPage_OpensTheUpdatePageForANewFitting_AndTheErrorPageOtherwise()
    {
        using var app = new TestApp();
        var navigation = app.Resolve<INavigationActionService>();

        app.Backend.Answers[$"GET {MetaData}"] = (HttpStatusCode.OK, Meta(false, false));
        await navigation.NavigateToFittingPageAsync(NavigationSource.AppLink);
        app.Backend.Answers[$"GET {MetaData}"] = (HttpStatusCode.OK, Meta(true, false));
        await navigation.NavigateToFittingPageAsync(NavigationSource.Notification);
        app.Backend.Answers.Remove($"GET {MetaData}");
        await navigation.NavigateToFittingPageAsync(NavigationSource.InSettings);
        app.Backend.Answers[$"GET {MetaData}"] = (HttpStatusCode.InternalServerError, "");
        await navigation.NavigateToFittingPageAsync(NavigationSource.InSettings);

        Assert.Equal(new[] { NavigationPaths.NewUpdateAvailablePage, NavigationPaths.ErrorPage, NavigationPaths.ErrorPage, NavigationPaths.ErrorPage },
            app.Host.Navigations.Select(n => n.Path));
        Assert.Equal(NavigationSource.AppLink, Parameter<NavigationSource>(app.Host.Navigations[0].Parameters, "NavigationSource"));
        Assert.Equal(new[] { ErrorType.UsedFile, ErrorType.UsedFile, ErrorType.Unknown },
            app.Host.Navigations.Skip(1).Select(n => Parameter<ErrorType>(n.Parameters, "ErrorType")));
        var call = app.Backend.Calls[0];
        Assert.Equal(("Bearer", app.Host.Token), (call.Headers.Authorization.Scheme, call.Headers.Authorization.Parameter));
        var applied = Assert.Single(app.Host.Events, e => e.Fields.ContainsKey(DataTrackingFieldNames.IsFileAlreadyApplied));
        Assert.Equal(true, applied.Fields[DataTrackingFieldNames.IsFileAlreadyApplied]);
        Assert.Contains(app.Host.Events, e => Equals(e.Fields.GetValueOrDefault(DataTrackingFieldNames.NavigationSource), "Notification"));
    }

    [Fact]
    public async Task IsNewRemoteFittingAvailable_OnlyForAFittingNeitherAppliedNorDeleted_AndNeverWithoutThePatientClaim()
    {
        using var app = new TestApp();
        var client = app.Resolve<IAsyncWebClient>();

        app.Backend.Answers[$"GET {MetaData}"] = (HttpStatusCode.OK, Meta(false, false));
        Assert.True(await client.IsNewRemoteFittingAvailable());
        app.Backend.Answers[$"GET {MetaData}"] = (HttpStatusCode.OK, Meta(false, true));
        Assert.False(await client.IsNewRemoteFittingAvailable());

        app.Host.Token = HostServices.Jwt("{\"sub\":\"patient-1\"}");
        app.Backend.Answers[$"GET {MetaData}"] = (HttpStatusCode.OK, Meta(false, false));
        Assert.False(await client.IsNewRemoteFittingAvailable());
        Assert.Equal(2, app.Backend.Calls.Count);
    }

    [Fact]
    public async Task UpdatePage_ShowsTheUpdatePopup_AndFromANotificationTheDismissPopupWhoseLaterLeavesTheFlow()
    {
        using var app = new TestApp();
        var page = app.Resolve<NewUpdateAvailableViewModel>();
        await page.OnNavigatedTo(new NavigationParameters { { "NavigationSource", NavigationSource.Notification } });
        Assert.True(page.IsNavigatedByNotification);

        await page.ShowUpdatePopupCommand.ExecuteAsync(null);
        var popup = Assert.IsType<UpdateInfoPopupViewModel>(Assert.Single(app.Host.Popups).ViewModel);
        Assert.Equal((NavigationPaths.UpdatePopUpPage, "[Arf_UpdateHaSetting_Title]", "[Arf_Update_Button_Text]"),
            (app.Host.Popups[0].Path, popup.Title, popup.ConfirmButtonText));

        await page.ShowDismissDialogCommand.ExecuteAsync(null);
        Assert.Equal("[Arf_DismissUpdate_Title]", popup.Title);
        await popup.CancelCommand.ExecuteAsync(null);
        Assert.Equal(new[] { "RemovePopup", "PostFittingPage" }, app.Host.Actions);
        Assert.Contains(app.Host.Events, e => e.Fields.ContainsKey(DataTrackingFieldNames.IsFittingUpdatedLater));
    }

    [Fact]
    public async Task ConfirmUpdate_DownloadsAndParsesTheFitting_ThenAppliesItToTheHearingAids_AndReportsItApplied()
    {
        using var app = new TestApp();
        var hearingSystem = await app.PairFakeHearingAidsAsync();
        app.Backend.Answers[$"GET {Fitting}"] = (HttpStatusCode.OK, FittingFile());
        app.Backend.Answers[$"PUT {Fitting}"] = (HttpStatusCode.OK, "");
        var popup = app.Resolve<UpdateInfoPopupViewModel>();
        popup.ShowAsUpdatePopup();

        await popup.ConfirmCommand.ExecuteAsync(null);

        var (path, parameters) = Assert.Single(app.Host.Navigations);
        Assert.Equal(NavigationPaths.AsyncRemoteTuningPage, path);
        var context = Parameter<PreconditionsContext>(parameters, "PreconditionsContext");
        var leftItem = (FapiRequestData)context.FittingSettingsDto.LeftFapiRequest.Data[(int)ProgramSlot.Slot1].Data.Single();
        Assert.Equal((3u, 7u, 5u), (leftItem.Id.Service.Value, leftItem.Id.Identifier.Value, ((FapiScalarValue)leftItem.Value).Value));
        var rightItem = (FapiRequestData)context.FittingSettingsDto.RightFapiRequest.Data[(int)ProgramSlot.Slot1].Data.Single();
        Assert.Equal(new uint[] { 1, 2 }, ((FapiVectorValue)rightItem.Value).Values);

        var tuning = app.Resolve<AsyncRemoteTuningViewModel>();
        tuning.EvaluateFittingSessionConfiguration();
        Assert.Equal(ConnectionStatus.Connected, tuning.LeftHaConnectionStatus);
        app.Host.Actions.Clear();
        await tuning.OnNavigatedTo(parameters);
        for (var i = 0; i < 50 && app.Host.Actions.Count == 0; i++)
        {
            await Task.Delay(20);
        }

        Assert.True(tuning.IsFittingSuccess);
        Assert.Contains(app.Backend.Calls, call => call.Method == HttpMethod.Put && call.RequestUri.AbsolutePath == Fitting);
        Assert.Equal(new[] { "CompletedFlags" }, app.Host.Actions);
        await tuning.GoToControlsCommand.ExecuteAsync(null);
        Assert.Equal("PostFittingPage", app.Host.Actions.Last());
    }

    [Fact]
    public async Task ConfirmUpdate_StopsOnTheFirstFailedPrecondition_WithItsError()
    {
        using var app = new TestApp();
        var popup = app.Resolve<UpdateInfoPopupViewModel>();
        popup.ShowAsUpdatePopup();
        async Task<ErrorType> ConfirmAsync()
        {
            app.Host.Navigations.Clear();
            await popup.ConfirmCommand.ExecuteAsync(null);
            var (path, parameters) = Assert.Single(app.Host.Navigations);
            Assert.Equal(NavigationPaths.ErrorPage, path);
            return Parameter<ErrorType>(parameters, "ErrorType");
        }

        app.Host.TelecareConsent = ConsentStatus.Declined;
        Assert.Equal(ErrorType.TelecareNotEnabled, await ConfirmAsync());
        app.Host.TelecareConsent = ConsentStatus.Consented;
        app.Host.PairingType = PairingType.MergePairing;
        Assert.Equal(ErrorType.TelecareNotEnabled, await ConfirmAsync());
        Assert.Empty(app.Backend.Calls);

        app.Host.PairingType = PairingType.Telecare;
        Assert.Equal(ErrorType.FileNotFound, await ConfirmAsync());
        app.Backend.Answers[$"GET {Fitting}"] = (HttpStatusCode.OK, "{\"SerialNumbers\":{},\"LeftFapiRequest\":null}");
        Assert.Equal(ErrorType.InvalidFormat, await ConfirmAsync());
        Assert.Contains(app.Host.Events, e => Equals(e.Fields.GetValueOrDefault(DataTrackingFieldNames.IsFileSerializationSuccessful), false));
    }

    [Fact]
    public async Task ApplyFitting_RefusesHearingAidsThatDoNotMatchTheFile_OrAreNotConnected_OrLowOnBattery()
    {
        using var app = new TestApp();
        var hearingSystem = await app.PairFakeHearingAidsAsync();
        var tuning = app.Resolve<AsyncRemoteTuningViewModel>();
        async Task<string> ApplyAsync(string leftSerialNumber)
        {
            var context = new PreconditionsContext();
            context.FittingSettingsDto = app.Resolve<IFapiRequestDataDeserializer>().DeserializeFapiMetaData(FittingFile(leftSerialNumber));
            context.FittingSettingsSerialNumbers = context.FittingSettingsDto.SerialNumbers;
            await tuning.OnNavigatedTo(new NavigationParameters { { "PreconditionsContext", context } });
            Assert.True(tuning.IsErrored);
            return tuning.LocalizedMessageKey;
        }

        Assert.Equal(LocalizationKeys.ArfErrorPageSerialNumberMissMatchedMessage, await ApplyAsync("OTHER"));

        var battery = (Component.HearingAidSimulation.Extensions.FakeBatteryExtension)hearingSystem.GetExtension<IBatteryExtension>();
        await battery.SetBatteryPercentage(RENBEVIA.Foundation.Shared.Abstractions.Models.ReceiverSide.Right, 25);
        Assert.Equal(LocalizationKeys.ArfErrorPageBatteryPercentageNotEnoughMessage, await ApplyAsync("FAKE0001L"));

        var deviceState = (Component.HearingAidSimulation.Extensions.FakeDeviceStateExtension)hearingSystem.DeviceState();
        deviceState.SetConnectionStatus(RENBEVIA.Foundation.Shared.Abstractions.Models.ReceiverSide.Left, ConnectionStatus.Disconnected);
        Assert.Equal(ConnectionStatus.Disconnected, tuning.LeftHaConnectionStatus);
        Assert.Equal(LocalizationKeys.ArfErrorPageHearingAidsNotConnectedMessage, await ApplyAsync("FAKE0001L"));
        Assert.DoesNotContain(app.Backend.Calls, call => call.Method == HttpMethod.Put);
    }

    [Fact]
    public async Task ErrorPage_ShowsTheMessageOfTheError_AndLeadsBackToTheControls()
    {
        using var app = new TestApp();
        var error = app.Resolve<ErrorViewModel>();

        await error.OnNavigatedTo(new NavigationParameters { { "ErrorType", ErrorType.InvalidFormat } });
        Assert.Equal(LocalizationKeys.ArfErrorPageFileInvalidMessage, error.LocalizedMessageKey);
        await error.OnNavigatedTo(null);
        Assert.Equal(LocalizationKeys.ArfErrorPageUnknownErrorMessage, error.LocalizedMessageKey);
        Assert.Equal("[Arf_GoToControls]", error.ConfirmButtonText);

        await error.ConfirmCommand.ExecuteAsync(null);
        Assert.Equal(new[] { "PostFittingPage" }, app.Host.Actions);
    }
}
