using System.Globalization;
using System.Net;
using System.Text;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Services;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Component.Consent.Tests;

/// <summary>
/// The consent component registered as the app does, over in-memory core services and a local
/// stand-in of the consent backend.
/// </summary>
internal sealed class TestApp
{
    public TestApp()
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<INavigationService>(Navigation);
        services.AddSingleton<IPopupNavigationService>(Popups);
        services.AddSingleton<ILocalizationService>(Localization);
        services.AddSingleton<IInternetConnectivityWatchdog>(Connectivity);
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        services.AddSingleton<IRestClientService>(new RestClientService(new HttpClient(Backend) { BaseAddress = new Uri("http://127.0.0.1:5080") }));
        Startup.ConfigureServices(services);
        Services = services.BuildServiceProvider();
        Startup.Configure(Services);
    }

    public IServiceProvider Services { get; }
    public InMemoryConfigurationService Configuration { get; } = new();
    public RecordingNavigationService Navigation { get; } = new();
    public RecordingPopupNavigationService Popups { get; } = new();
    public DictionaryLocalizationService Localization { get; } = new();
    public SwitchableConnectivity Connectivity { get; } = new();
    public BackendHandler Backend { get; } = new();

    public T Get<T>() => Services.GetRequiredService<T>();
}

/// <summary>
/// Configuration values in memory.
/// </summary>
internal sealed class InMemoryConfigurationService : IConfigurationService
{
    private readonly Dictionary<string, object> _values = new();

    public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

    public Task<T> GetConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.TryGetValue(key.Id, out var value) ? (T)value : key.DefaultValue);

    public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        _values[key.Id] = value;
        ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(key.Id, value));
        return Task.CompletedTask;
    }

    public Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.ContainsKey(key.Id));

    public Task DeleteConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.Remove(key.Id));
}

/// <summary>
/// Records every navigation step.
/// </summary>
internal sealed class RecordingNavigationService : INavigationService
{
    public List<(string Path, INavigationParameters Parameters)> Pushed { get; } = new();
    public int BackCount { get; private set; }
    public event Action<string> Navigated;

    public Task NavigateAsync(string viewPath, INavigationParameters parameters = null)
    {
        Pushed.Add((viewPath, parameters));
        Navigated?.Invoke(viewPath);
        return Task.CompletedTask;
    }

    public Task GoBackAsync()
    {
        BackCount++;
        return Task.CompletedTask;
    }

    public Task<bool> IsPageOnNavigationStack(string viewPath) => Task.FromResult(Pushed.Any(p => p.Path == viewPath));
    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task SetRootView(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task PopToRootAsync() => Task.CompletedTask;
}

/// <summary>
/// Records the popups shown.
/// </summary>
internal sealed class RecordingPopupNavigationService : IPopupNavigationService
{
    public List<(string Path, object ViewModel)> Shown { get; } = new();
    public event EventHandler<PopupNavigationEventArgs> Pushed;
    public event EventHandler<PopupNavigationEventArgs> Popped;

    public Task ShowPopupAsync(string viewPath, object viewModel = null, bool animate = true)
    {
        Shown.Add((viewPath, viewModel));
        return Task.CompletedTask;
    }

    public Task RemovePopupAsync() => Task.CompletedTask;
    public Task RemovePopupAsync(bool animate) => Task.CompletedTask;
    public Task RemovePopupAsync(IPopupPage popupPage) => Task.CompletedTask;
    public Task RemovePopupAsync(IPopupPage popupPage, bool animate) => Task.CompletedTask;
    public Task RemoveAllPopupAsync(bool animate = true) => Task.CompletedTask;
}

/// <summary>
/// Localized strings as "key|language".
/// </summary>
internal sealed class DictionaryLocalizationService : ILocalizationService
{
    public string GetLocalizedString(string key) => GetLocalizedStringByExplicitCultureInfo(CultureInfo.CurrentUICulture, key);

    public string GetLocalizedStringByExplicitCultureInfo(CultureInfo cultureInfo, string key) =>
        key.EndsWith("_Text") ? $"{key}|{cultureInfo.TwoLetterISOLanguageName} for {{0}}" : $"{key}|{cultureInfo.TwoLetterISOLanguageName}";
}

internal sealed class SwitchableConnectivity : IInternetConnectivityWatchdog
{
    public bool IsConnected { get; set; } = true;
    public event EventHandler<InternetConnectivityState> InternetConnectivityChanged;
    public Task<bool> IsInternetConnected() => Task.FromResult(IsConnected);
}

/// <summary>
/// Stand-in of the consent backend: answers each path with the JSON set for it and records the
/// requests.
/// </summary>
internal sealed class BackendHandler : HttpMessageHandler
{
    public Dictionary<string, string> Responses { get; } = new();
    public List<Uri> Requests { get; } = new();

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        Requests.Add(request.RequestUri);
        return Task.FromResult(Responses.TryGetValue(request.RequestUri.AbsolutePath, out var json)
            ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") }
            : new HttpResponseMessage(HttpStatusCode.NotFound));
    }
}
