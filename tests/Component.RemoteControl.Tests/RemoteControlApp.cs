using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Services;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Tests;
using Component.HearingAidSimulation.Tests.App;
using Component.RemoteControl.Contracts;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers;
using DryIoc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Accessibility;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using SQLite;
using Acoustic = RENBEVIA.Foundation.Acoustic.Abstractions;
using BrandInfo = Component.Branding.Abstractions.Models.BrandInfo;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using IColorPalette = Component.Branding.Abstractions.ColorPalette.IColorPalette;

namespace Component.RemoteControl.Tests;

/// <summary>
/// The app's container with the remote control registered by its Startup, the fake hearing system
/// selected, the app's own database service on a temporary file, and recording stand-ins for the host.
/// </summary>
internal sealed class RemoteControlApp : IDisposable, IFeatureTrackingService, IAlertService, ILocalizationService, IRemoteControlClientHelper,
    IPairingTypeService, IAccessibilityHelper, ISemanticScreenReader, IBrandingService, INavigationService
{
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"rc-{Guid.NewGuid()}.db");
    private readonly SQLiteAsyncConnection _connection;
    private readonly TestApp _app;
    private int _streamingEventsRaised;
    private int _streamingEventsHandled;

    public RemoteControlApp()
    {
        _connection = new SQLiteAsyncConnection(_databasePath);
        _app = new TestApp(services =>
        {
            services.AddSingleton<Acoustic.IHearingSystemFactory, AcousticHearingSystemFactory>();
            Startup.RegisterRemoteControlCore(services);
            services.AddSingleton<IDatabaseStorageService>(new DatabaseStorageService(_connection));
            services.AddSingleton<ITaskService, TaskService>();
            services.AddSingleton<IVolumeProvider, VolumeProvider>();
            services.AddSingleton<IFeatureTrackingService>(this);
            services.AddSingleton<IAlertService>(this);
            services.AddSingleton<ILocalizationService>(this);
            services.AddSingleton<IRemoteControlClientHelper>(this);
            services.AddSingleton<IPairingTypeService>(this);
            services.AddSingleton<IAccessibilityHelper>(this);
            services.AddSingleton<ISemanticScreenReader>(this);
            services.AddSingleton<IBrandingService>(this);
            services.AddSingleton<INavigationService>(this);
        });
        Startup.ConfigureRemoteControlCore(_app.Container);
    }

    public IContainer Container => _app.Container;

    public InMemoryConfigurationService Configuration => _app.Configuration;

    public IHearingSystem HearingSystem { get; private set; }

    public List<(string Type, string Name, object Value)> Tracked { get; } = new();

    public List<string> Alerts { get; } = new();

    public List<string> Announced { get; } = new();

    public List<string> Navigated { get; } = new();

    public List<ToneStatusException> ToneErrors { get; } = new();

    public Dictionary<string, FeatureStatus> Features { get; } = new();

    public Platform HaPlatform { get; set; } = Platform.P4;

    public async Task<IHearingSystem> ConnectAsync()
    {
        HearingSystem = await _app.MakeFakesAvailableAsync();
        await Container.Resolve<IHearingSystemProvider>().SelectAsync(HearingSystem, CancellationToken.None);
        CountStreamingEvents();
        return HearingSystem;
    }

    public T Resolve<T>() => Container.Resolve<T>();

    /// <summary>
    /// The streaming events handler reads the fake's database after each streaming event (async void),
    /// so Dispose waits until every raised event was handled before the database closes.
    /// </summary>
    private void CountStreamingEvents()
    {
        var handler = Resolve<IStreamingEventsHandler>();
        var streaming = HearingSystem.Streaming();
        streaming.VolumeChanged += (_, _) => Interlocked.Increment(ref _streamingEventsRaised);
        streaming.SourceChanged += (_, _) => Interlocked.Increment(ref _streamingEventsRaised);
        streaming.DeviceAvailabilityChanged += (_, _) => Interlocked.Increment(ref _streamingEventsRaised);
        handler.VolumeChanged += (_, _) => Interlocked.Increment(ref _streamingEventsHandled);
        handler.SourceChanged += (_, _) => Interlocked.Increment(ref _streamingEventsHandled);
        handler.StreamingDeviceAvailabilityChanged += (_, _) => Interlocked.Increment(ref _streamingEventsHandled);
    }

    public Task TrackEvent(DataTrackingContext dataTrackingContext, DataTrackingEvent dataTrackingEvent)
    {
        foreach (var field in dataTrackingEvent.Fields)
        {
            Tracked.Add((dataTrackingEvent.EventType, field.Key, field.Value));
        }

        return Task.CompletedTask;
    }

    public Task SendDataToRemote(bool forceSend) => Task.CompletedTask;

    public Task<bool> CreateAlert(string message, string title = "", string accept = "", string cancel = "", string icon = "")
    {
        Alerts.Add(message);
        return Task.FromResult(true);
    }

    public string GetLocalizedString(string key) => $"[{key}]";

    public string GetLocalizedStringByExplicitCultureInfo(System.Globalization.CultureInfo cultureInfo, string key) => GetLocalizedString(key);

    public Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException)
    {
        ToneErrors.Add(toneStatusException);
        return Task.CompletedTask;
    }

    public Task OpenDebugPage()
    {
        Navigated.Add("debug");
        return Task.CompletedTask;
    }

    public PairingType GetPairingType() => PairingType.MergePairing;

    public bool IsAccessibilityEnabled() => true;

    public void Announce(string text) => Announced.Add(text);

    public Task<BrandInfo> GetBrandInfo() => throw new NotSupportedException();

    public Task<System.Drawing.Color> GetColor(string colorName) => throw new NotSupportedException();

    public Task<FeatureStatus> GetFeatureStatus(string featureName) =>
        Task.FromResult(Features.TryGetValue(featureName, out var status) ? status : FeatureStatus.Disabled);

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

    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();

    public Task PopToRootAsync() => throw new NotSupportedException();

    public void Dispose()
    {
        SpinWait.SpinUntil(() => Volatile.Read(ref _streamingEventsHandled) >= Volatile.Read(ref _streamingEventsRaised), TimeSpan.FromSeconds(10));
        _app.Dispose();
        File.Delete(_databasePath);
    }
}
