using System.Net;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Constants;
using Component.Branding.Abstractions.Enums;
using Component.Branding.Abstractions.Models;
using Component.Branding.Maui.Tests;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.MAUI.Services;
using Microsoft.Maui.Controls.Internals;
using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Permission.Abstractions.Enums;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Extensions;
using Component.Telecare.Connection.Models;
using Component.Telecare.Connection.Services.Interfaces;
using Component.Telecare.Connection.ViewModels;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;
using Component.Telecare.Core.Services;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using NSubstitute;
using Telecare.Tests;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using PermissionModel = Component.Permission.Abstractions.Models.Permission;

namespace Component.Telecare.Connection.Tests;

public class ConnectionTests
{
    private const string PracticeJson = "{\"FirstName\":\"Ada\",\"LastName\":\"Byron\",\"Street\":\"Main 1\",\"ZipCode\":\"8000\",\"City\":\"Zurich\",\"CountryCode\":\"CH\",\"PracticeName\":\"Hear Well\"}";
    private const string LoginJson = "{\"AuthToken\":\"a\",\"RefreshToken\":\"r\",\"InstallationId\":\"i\",\"ExpiresIn\":3600,\"RefreshTokenExpiresIn\":7200,\"GeneratedUsername\":\"u1\"}";

    private readonly RecordingHandler _backend = new();
    private readonly InMemoryConfigurationService _configuration = new();
    private readonly HostDeviceInfo _device = new();
    private readonly List<Dialog> _dialogs = new();
    private readonly IUserInterfaceService _ui = Substitute.For<IUserInterfaceService>();
    private readonly ICancelTelecareConnectionService _cancel = Substitute.For<ICancelTelecareConnectionService>();
    private readonly ICheckTelecareStayConnected _stayConnected = Substitute.For<ICheckTelecareStayConnected>();
    private readonly IHearingAidsService _hearingAids = Substitute.For<IHearingAidsService>();
    private readonly IKeepExistingConnectionService _keepConnection = Substitute.For<IKeepExistingConnectionService>();
    private readonly IUserCredentialLocalDataManager _credentials = Substitute.For<IUserCredentialLocalDataManager>();
    private readonly IStoreAuthenticationInformationService _tokens = Substitute.For<IStoreAuthenticationInformationService>();
    private readonly ITelecarePermissionViewModelUtility _permissions = Substitute.For<ITelecarePermissionViewModelUtility>();
    private readonly ITelecareNotificationPermissionService _notifications = Substitute.For<ITelecareNotificationPermissionService>();
    private readonly INavigationService _navigation = Substitute.For<INavigationService>();
    private readonly IPopupNavigationService _popups = Substitute.For<IPopupNavigationService>();
    private readonly IDialogService _dialogService = Substitute.For<IDialogService>();
    private readonly IConsentService _consent = Substitute.For<IConsentService>();
    private readonly IBrandingService _branding = Substitute.For<IBrandingService>();
    private readonly ServiceProvider _services;

    public ConnectionTests()
    {
        var localization = Substitute.For<ILocalizationService>();
        localization.GetLocalizedString(Arg.Any<string>()).Returns(call => call.Arg<string>());
        var watchdog = Substitute.For<IInternetConnectivityWatchdog>();
        watchdog.IsInternetConnected().Returns(true);
        var correlation = Substitute.For<ICorrelationService>();
        correlation.GetCorrelationHeader().Returns(new Dictionary<string, string> { { "X-Correlation", "c1" } });
        _dialogService.CreateDialog().Returns(_ => new DialogBuilder());
        _dialogService.ShowDialog(Arg.Do<Dialog>(_dialogs.Add)).Returns(false);
        _permissions.RequestPermissions(default, default, default).ReturnsForAnyArgs(call => call.Arg<IList<PermissionType>>().Select(type => new PermissionModel(type, Component.Permission.Abstractions.Enums.PermissionStatus.Granted)));

        var services = new ServiceCollection().AddLogging();
        MAUI.Startup.ConfigureServices(services);
        services.AddSingleton<IHttpManager>(new HttpManager(new HttpClient(_backend)));
        services.AddSingleton<IConfigurationService>(_configuration);
        services.AddSingleton<IDeviceInfo>(_device);
        services.AddSingleton(localization).AddSingleton(watchdog).AddSingleton(correlation).AddSingleton(_ui).AddSingleton(_cancel)
            .AddSingleton(_stayConnected).AddSingleton(_hearingAids).AddSingleton(_keepConnection).AddSingleton(_credentials).AddSingleton(_tokens)
            .AddSingleton(_permissions).AddSingleton(_notifications).AddSingleton(_navigation).AddSingleton(_popups).AddSingleton(_dialogService)
            .AddSingleton(_consent).AddSingleton(_branding);
        services.AddSingleton<IViewRepository, ViewRepository>();
        services.AddSingleton<Branding.Abstractions.IColorMapper, Branding.Maui.Service.ColorMapper>();
        _services = services.BuildServiceProvider();
        MAUI.Startup.Configure(_services);
    }

    private T Get<T>() => _services.GetRequiredService<T>();

    [Fact]
    public async Task SetupFindsThePracticeBySerialNumberAndConnects()
    {
        await _configuration.SetConfiguration(ConfigurationKeys.SerialNumberLeft, "L123");
        await _configuration.SetConfiguration(ConfigurationKeys.SerialNumberRight, "R456");
        _consent.GetConsentStatus(ToggleFeatureConstantKeys.Telecare).Returns(ConsentStatus.Consented);
        _stayConnected.ShouldDoSerialNumberPairing().Returns(true);
        _hearingAids.ConfigureHearingDevice(TelecareConnectionWay.ViaSerialNumber).Returns(true);
        _backend.Replies["/api/patient/hcp-information-serialnumber"] = (HttpStatusCode.OK, PracticeJson);
        _backend.Replies["/api/connection/connect/serialnumber"] = (HttpStatusCode.OK, LoginJson);
        INavigationParameters handedOver = null;
        await _navigation.NavigateAsync(NavigationPaths.PracticeInfoPage, Arg.Do<INavigationParameters>(parameters => handedOver = parameters));

        await Get<TelecareSetupViewModel>().SetupTelecareConnectionCommand.ExecuteAsync(null);
        var practice = Get<PracticeInfoViewModel>();
        await practice.OnNavigatedTo(handedOver);
        await practice.ConnectToTelecareCommand.ExecuteAsync(null);

        Assert.Equal($"?serialNumberLeft={"L123".ToHashedValue()}&serialNumberRight={"R456".ToHashedValue()}", _backend.Requests[0].Uri.Query);
        Assert.Equal(("Ada Byron", "Hear Well", "Main 1", "8000 Zurich, CH"), (practice.HcpName, practice.PracticeName, practice.PracticeStreet, practice.PracticeCity));
        var connect = _backend.Requests[1];
        Assert.Equal("https://api.production.example/api/connection/connect/serialnumber", connect.Uri.ToString());
        Assert.Contains("R456".ToHashedValue(), connect.Body);
        _tokens.Received().StoreAuthenticationInformation("a", "r", "i", 3600, 7200);
        _credentials.Received().SaveUserCredential(Arg.Is<UserCredentials>(login => login.UserName == "u1" && connect.Body.Contains(login.Password)));
        await _ui.Received().NavigateToRemoteControl();
        await _permissions.Received().RequestPermissions(Arg.Is<IList<PermissionType>>(types => types.SequenceEqual(new[] { PermissionType.Camera, PermissionType.Location, PermissionType.Bluetooth })), false, Arg.Any<TaskCompletionSource<bool>>());
        await _notifications.Received().RequestNotificationPermission();
    }

    [Theory]
    [InlineData(HttpStatusCode.Conflict, "TelecareCodeSetup_HearingAidsNotSupported_Title")]
    [InlineData(HttpStatusCode.InternalServerError, "HttpErrorMessages_InternalServerError_Title")]
    [InlineData(HttpStatusCode.Forbidden, "HttpErrorMessages_UnauthorizedRequest_Title")]
    [InlineData(HttpStatusCode.NotFound, "HttpErrorMessages_HttpRequestError_Title")]
    public async Task FailedConnectShowsTheDialogOfItsStateAndStaysOnThePage(HttpStatusCode status, string title)
    {
        _backend.Replies["/api/connection/connect"] = (status, "");
        var codeEntry = Get<CodeEntryViewModel>();
        codeEntry.LeftEntryText = "123";
        codeEntry.RightEntryText = "456";

        await codeEntry.ConnectToTelecareCommand.ExecuteAsync(null);

        Assert.Contains("\"code\":\"123456\"", _backend.Requests.Single().Body);
        Assert.Equal(title, _dialogs.Single().Title);
        _tokens.DidNotReceiveWithAnyArgs().StoreAuthenticationInformation(default, default, default, default, default);
        await _ui.DidNotReceive().NavigateToRemoteControl();
        await _ui.Received().DismissLoadingView();
    }

    [Fact]
    public async Task NoInternetStopsBeforeAnyCall()
    {
        Get<IInternetConnectivityWatchdog>().IsInternetConnected().Returns(false);

        await Get<CodeEntryViewModel>().ConnectToTelecareCommand.ExecuteAsync(null);

        Assert.Equal("Telecare_NoInternet_Title", _dialogs.Single().Title);
        Assert.Empty(_backend.Requests);
        await _ui.DidNotReceiveWithAnyArgs().ShowLoadingView(default);
    }

    [Theory]
    [InlineData(null, HttpStatusCode.OK)]
    [InlineData("L123", HttpStatusCode.NoContent)]
    [InlineData("L123", HttpStatusCode.NotFound)]
    public async Task WithoutAPracticeTheSetupAsksForACode(string serialNumber, HttpStatusCode status)
    {
        await _configuration.SetConfiguration(ConfigurationKeys.SerialNumberLeft, serialNumber);
        _consent.GetConsentStatus(ToggleFeatureConstantKeys.Telecare).Returns(ConsentStatus.Consented);
        _stayConnected.ShouldDoSerialNumberPairing().Returns(true);
        _backend.Replies["/api/patient/hcp-information-serialnumber"] = (status, status == HttpStatusCode.OK ? PracticeJson : "");

        await Get<TelecareSetupViewModel>().SetupTelecareConnectionCommand.ExecuteAsync(null);

        Assert.Equal(serialNumber is null ? 0 : 1, _backend.Requests.Count);
        await _navigation.Received().NavigateAsync(NavigationPaths.CodeEntryPage);
    }

    [Theory]
    [InlineData(ConsentStatus.Declined, 1, 0)]
    [InlineData(ConsentStatus.Consented, 0, 1)]
    [InlineData(ConsentStatus.Revoked, 0, 0)]
    public async Task ConsentAskedAgainDecidesTheWay(ConsentStatus answer, int cancelled, int toRemoteControl)
    {
        _consent.GetConsentStatus(ToggleFeatureConstantKeys.Telecare).Returns(ConsentStatus.NotRequested);
        _consent.ForceRequestConsentFromUser(ToggleFeatureConstantKeys.Telecare).Returns(answer);
        _stayConnected.ShouldDoSerialNumberPairing().Returns(true);
        _stayConnected.WasAlreadyPairedWithTelecare().Returns(true);

        await Get<TelecareSetupViewModel>().SetupTelecareConnectionCommand.ExecuteAsync(null);

        await _cancel.Received(cancelled).DeclineConsentAndNavigate();
        await _ui.Received(toRemoteControl).NavigateToRemoteControl();
    }

    [Theory]
    [InlineData(false, false, false, TelecareConnectionState.Success, "code")]
    [InlineData(true, true, false, TelecareConnectionState.Success, "remote")]
    [InlineData(true, false, true, TelecareConnectionState.Success, "remote")]
    [InlineData(true, false, false, TelecareConnectionState.Success, "code")]
    [InlineData(true, true, false, TelecareConnectionState.Failure, "error")]
    public async Task WebCodeOptionsReuseOrAskForACode(bool stored, bool paired, bool stay, TelecareConnectionState state, string outcome)
    {
        _credentials.LoadUserCredential().Returns(stored ? new UserCredentials { UserName = "u1", Password = "p" } : null);
        _stayConnected.WasAlreadyPairedWithTelecare().Returns(paired);
        _dialogService.ShowDialog(Arg.Is<Dialog>(dialog => dialog.PopupType == PopupType.TwoButtons)).Returns(stay);
        _keepConnection.StayConnected().Returns(state);

        await Get<IConnectionOptionsDecisionService>().TryEstablishWebCodeConnectionAfterEvaluatingOptions();

        await _navigation.Received(outcome == "code" ? 1 : 0).NavigateAsync(NavigationPaths.CodeEntryPage);
        await _ui.Received(outcome == "remote" ? 1 : 0).NavigateToRemoteControl();
        await _hearingAids.Received(outcome == "remote" ? 1 : 0).ConfigureHearingDevice(TelecareConnectionWay.ViaCode);
        Assert.Equal(outcome == "error", _dialogs.Any(dialog => dialog.Title == "HttpErrorMessages_HttpRequestError_Title"));
    }

    [Theory]
    [InlineData(FeatureStatus.On, "Join Dravenia")]
    [InlineData(FeatureStatus.Off, "Join AppName")]
    public async Task ConsentTextNamesTheBrandOnlyWhenUnbranded(FeatureStatus unbranded, string text)
    {
        Get<ILocalizationService>().GetLocalizedString(LocalizationKeys.TeleCareConsentPageFeatureDescription).Returns("Join {0}");
        _branding.GetBrandInfo().Returns(new BrandInfo { BrandDisplayName = "Dravenia" });
        _branding.GetFeatureStatus(ToggleFeatureConstantKeys.UnBrandedPrivateLabel).Returns(unbranded);
        var setup = Get<TelecareSetupViewModel>();

        await setup.OnNavigatingTo(null);

        Assert.Equal(text, setup.TeleCareConsentPageFeatureDescription);
    }

    [Fact]
    public async Task CodeNeedsBothHalvesAndPicksTheEnvironmentInAPopup()
    {
        var codeEntry = Get<CodeEntryViewModel>();
        codeEntry.LeftEntryText = "123";
        codeEntry.RightEntryText = "45";
        codeEntry.SetOkButtonState();
        Assert.False(codeEntry.OkButtonEnabled);
        codeEntry.RightEntryText = "456";
        codeEntry.SetOkButtonState();
        Assert.True(codeEntry.OkButtonEnabled);

        await codeEntry.SelectEnvironmentCommand.ExecuteAsync(null);
        Get<EnvironmentSelectionViewModel>().SelectedEnvironment = "Staging";

        await _popups.Received().ShowPopupAsync(NavigationPaths.EnvironmentSelection);
        await _popups.Received().RemovePopupAsync();
        Assert.Equal(Component.Contracts.Models.Environment.Staging, await _configuration.GetConfiguration(GlobalConfigurationKeys.Environment));
        Assert.StartsWith("https://api.staging.example/", Get<IBackendUrlService>().PracticeInfoUrl);
    }

    [Fact]
    public async Task IosAsksForNoBluetooth()
    {
        _device.Platform = DevicePlatform.iOS;

        var granted = await Get<IPermissionService>().RequestPermissions();

        Assert.Equal(new[] { PermissionType.Camera, PermissionType.Location }, granted.Select(permission => permission.Type));
    }

    [Fact]
    public async Task PagesLoadWithTheBrandColours()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        DependencyService.Register<IFontNamedSizeService, NamedFontSizes>();
        var application = new Application();
        var palette = new ColorPalette { NeutralPalette = new NeutralPalette { NeutralBlack = System.Drawing.Color.FromArgb(255, 1, 2, 3) } };
        _branding.GetBrandInfo().Returns(new BrandInfo { DisplayId = BrandDisplayId.Evvidor });
        _branding.GetColorPalette().Returns(palette);

        await MAUI.Startup.LoadResources();
        var views = Get<IViewRepository>();

        Assert.IsType<MAUI.Views.TelecareSetupPage>(await views.Retrieve<Page>(NavigationPaths.TelecareSetupPage));
        Assert.IsType<MAUI.Views.PracticeInfoPage>(await views.Retrieve<Page>(NavigationPaths.PracticeInfoPage));
        Assert.IsType<MAUI.Views.CodeEntryPage>(await views.Retrieve<Page>(NavigationPaths.CodeEntryPage));
        Assert.IsType<MAUI.Views.EnvironmentSelectionView>(await views.Retrieve<View>(NavigationPaths.EnvironmentSelection));
        Assert.True(application.Resources.TryGetValue("Connection.ButtonStyles_PrimaryButtonStyle_BackgroundColor", out var primary));
        Assert.Equal(new Color(1, 2, 3), primary);
    }
}
