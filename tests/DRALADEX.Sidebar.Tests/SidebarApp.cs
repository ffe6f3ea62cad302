using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Services;
using Component.HaDataProvider.Services;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidConnection.Tests;
using Component.HearingAidSimulation.Tests.App;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using DRALADEX.Sidebar.FlightMode;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;
using DryIoc;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using RENBEVIA.Foundation.ActivityDetection.Abstractions;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Plugin.BLE.Abstractions.Contracts;
using BrandInfo = Component.Branding.Abstractions.Models.BrandInfo;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using ErrorType = RENBEVIA.Foundation.ActivityDetection.Abstractions.Models.ErrorType;
using IColorPalette = Component.Branding.Abstractions.ColorPalette.IColorPalette;

namespace DRALADEX.Sidebar.Tests;

/// <summary>
/// The app's container with the sidebar registered by its Startup, the fake hearing system selected,
/// and recording stand-ins for the host glue, branding, tracking and navigation.
/// </summary>
internal sealed class SidebarApp : IDisposable, IFeatureTrackingService, ILocalizationService, IBrandingService, INavigationService,
    IConfigurationManagerGlue, INotificationHelperGlue, INativeActivityIndicatorGlue, IBluetoothModeReconnectService,
    IPairingTypeService, IBluetoothLE, INavigationActionService, IActivityDetectionService
{
    private readonly TestApp _app;

    public SidebarApp()
    {
        _app = new TestApp(services =>
        {
            services.AddSingleton<RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystemFactory, AcousticHearingSystemFactory>();
            services.AddSidebar();
            services.AddSingleton<IConnectionStateProvider, ConnectionStateProvider>();
            services.AddSingleton<ITaskService, TaskService>();
            services.AddSingleton<IDeviceInfo>(DeviceInfo);
            services.AddSingleton<IFeatureTrackingService>(this);
            services.AddSingleton<ILocalizationService>(this);
            services.AddSingleton<IBrandingService>(this);
            services.AddSingleton<INavigationService>(this);
            services.AddSingleton<IConfigurationManagerGlue>(this);
            services.AddSingleton<INotificationHelperGlue>(this);
            services.AddSingleton<INativeActivityIndicatorGlue>(this);
            services.AddSingleton<IBluetoothModeReconnectService>(this);
            services.AddSingleton<IPairingTypeService>(this);
            services.AddSingleton<IBluetoothLE>(this);
            services.AddSingleton<INavigationActionService>(this);
            services.AddSingleton<IActivityDetectionService>(this);
        });
    }

    public IContainer Container => _app.Container;

    public InMemoryConfigurationService Configuration => _app.Configuration;

    public HostDeviceInfo DeviceInfo { get; } = new();

    public IHearingSystem HearingSystem { get; private set; }

    public List<(string Type, string Name, object Value)> Tracked { get; } = new();

    public List<string> Navigated { get; } = new();

    public List<Dialog> Dialogs { get; } = new();

    public List<string> Loading { get; } = new();

    public Dictionary<string, FeatureStatus> Features { get; } = new();

    public async Task<IHearingSystem> ConnectAsync(params (Type Interface, IExtension Extension)[] extensions)
    {
        HearingSystem = await _app.MakeFakesAvailableAsync();
        var fake = (IFakeBleHearingSystem)HearingSystem;
        foreach (var (type, extension) in extensions)
        {
            var add = typeof(IFakeBleHearingSystem).GetMethod(nameof(IFakeBleHearingSystem.AddExtension))!.MakeGenericMethod(type, extension.GetType());
            add.Invoke(fake, [extension]);
        }

        Resolve<IConnectionStateProvider>();
        await Resolve<IHearingSystemProvider>().SelectAsync(HearingSystem, CancellationToken.None);
        return HearingSystem;
    }

    public T Resolve<T>() => Container.Resolve<T>();

    public Task TrackEvent(DataTrackingContext dataTrackingContext, DataTrackingEvent dataTrackingEvent)
    {
        foreach (var field in dataTrackingEvent)
        {
            Tracked.Add((dataTrackingEvent.EventType, field.Key, field.Value));
        }

        return Task.CompletedTask;
    }

    public Task SendDataToRemote(bool forceSend) => Task.CompletedTask;

    public string GetLocalizedString(string key) => $"[{key}]";

    public string GetLocalizedStringByExplicitCultureInfo(System.Globalization.CultureInfo cultureInfo, string key) => GetLocalizedString(key);

    public Task<BrandInfo> GetBrandInfo() => throw new NotSupportedException();

    public Task<System.Drawing.Color> GetColor(string colorName) => throw new NotSupportedException();

    public Task<FeatureStatus> GetFeatureStatus(string featureName) =>
        Task.FromResult(Features.TryGetValue(featureName, out var status) ? status : FeatureStatus.Off);

    public Task<Tuple<bool, T>> GetMetaDataIfExists<T>(string key) => throw new NotSupportedException();

    public Task<string> GetBrandImageName(string imageName) => Task.FromResult(imageName);

    public Task<IColorPalette> GetColorPalette() => throw new NotSupportedException();

    public Task SetRootView(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();

    public Task NavigateAsync(string viewPath, INavigationParameters parameters = null)
    {
        Navigated.Add(viewPath);
        return Task.CompletedTask;
    }

    public Task GoBackAsync()
    {
        Navigated.Add("back");
        return Task.CompletedTask;
    }

    public Task<bool> IsPageOnNavigationStack(string viewPath) => throw new NotSupportedException();

    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null)
    {
        Navigated.Add($"{viewPath}?{string.Join(",", parameters?.Keys ?? [])}");
        return Task.CompletedTask;
    }

    public Task PopToRootAsync() => throw new NotSupportedException();

    public int LowBatteryIntervalTimeSelected { get; set; } = -1;

    public int PowerOnDelayIntervalSelected { get; set; } = -1;

    public bool IsDeviceBluetoothEnabled { get; set; }

    public bool IsAadEnabled { get; set; }

    public Task ShowConfirmDialog(Dialog dialog)
    {
        Dialogs.Add(dialog);
        return Task.CompletedTask;
    }

    public Task ShowConfirmCancelInlineDialog(Dialog dialog, bool shouldShowInlineWarningIcon = false) => ShowConfirmDialog(dialog);

    public DialogBuilder CreateDialogBuilder() => new(this);

    public List<ToneStatusException> ToneErrors { get; } = new();

    public Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException)
    {
        ToneErrors.Add(toneStatusException);
        return Task.CompletedTask;
    }

    public void ShowLoadingView(string message = "", bool pageInitializationRequired = false) => Loading.Add(message);

    public void DismissLoadingView() => Loading.Add("dismissed");

    public Task ReconnectHearingSystemAsync() => Task.CompletedTask;

    public Task TryReconnectBleHearingSystem() => Task.CompletedTask;

    public void Init()
    {
    }

    public PairingType GetPairingType() => PairingType.Ble;

    public bool IsOn { get; set; } = true;

    public Task NavigateToFittingPageAsync(NavigationSource navigationSource)
    {
        Navigated.Add($"fitting:{navigationSource}");
        return Task.CompletedTask;
    }

    public event EventHandler<ErrorType> ErrorOccurred;

    public event EventHandler<MotionInformation> MotionInformationChanged;

    public PermissionStatus MotionPermission { get; set; } = PermissionStatus.Unknown;

    public PermissionStatus MotionPermissionAnswer { get; set; } = PermissionStatus.Denied;

    public IHearingSystem DetectingOn { get; private set; }

    public Task<bool> StartActivityDetection(CancellationToken cancellationToken, IHearingSystem hearingSystem)
    {
        DetectingOn = hearingSystem;
        return Task.FromResult(true);
    }

    public Task<bool> StopActivityDetection(CancellationToken cancellationToken)
    {
        DetectingOn = null;
        return Task.FromResult(true);
    }

    public Task<PermissionStatus> GetPermissionStatusAsync() => Task.FromResult(MotionPermission);

    public Task<bool> RequestPermissionAsync(CancellationToken cancellationToken)
    {
        MotionPermission = MotionPermissionAnswer;
        return Task.FromResult(MotionPermission == PermissionStatus.Granted);
    }

    public void Dispose() => _app.Dispose();
}
