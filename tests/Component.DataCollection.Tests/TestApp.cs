using System.Net;
using System.Net.Sockets;
using System.Text;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Consent.Abstraction;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Services;
using Microsoft.Extensions.DependencyInjection;
using SQLite;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Component.DataCollection.Tests;

/// <summary>
/// Data collection and consent registered as the app does, with SQLite in a temporary folder and
/// the backends served on loopback.
/// </summary>
internal sealed class TestApp : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("datacollection").FullName;

    public TestApp(bool countryAllows = true)
    {
        System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", _folder);
        Server.Json["/api/fitting-country/DE"] = $$"""{"CountryCode":"DE","IsPseudonymousDataCollectionAllowed":true,"IsAnonymousDataCollectionAllowed":{{(countryAllows ? "true" : "false")}}}""";
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<IInternetConnectivityWatchdog>(Connectivity);
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        services.AddSingleton<INavigationService>(new NoNavigation());
        services.AddSingleton<IPopupNavigationService>(new NoNavigation());
        services.AddSingleton<ILocalizationService>(new NoNavigation());
        services.AddSingleton<IRestClientService>(new RestClientService(new HttpClient { BaseAddress = new Uri(Server.Url) }));
        services.AddSingleton<IRegulatoryDataApiUrl>(new RegulatoryUrl(Server.Url + "regulatory"));
        services.AddSingleton<IHearingAidContextProvider>(new ContextProvider());
        services.AddSingleton<IAppMetaDataProvider>(new AppMetaDataProvider());
        services.AddSingleton(new SQLiteAsyncConnection(Path.Combine(_folder, "app.db")));
        services.AddSingleton<IRepository, DatabaseStorageService>();
        Consent.Startup.ConfigureServices(services);
        Startup.ConfigureServices(services);
        Services = services.BuildServiceProvider();
    }

    public IServiceProvider Services { get; }
    public InMemoryConfigurationService Configuration { get; } = new();
    public Connectivity Connectivity { get; } = new();
    public LoopbackServer Server { get; } = new();

    public T Get<T>() => Services.GetRequiredService<T>();

    public async Task ConsentToDataCollection(string featureKey)
    {
        await Get<IConsentRegistrationService>().Register(featureKey, new GeneralConfiguration(featureKey));
        await Get<IFittingCountryService>().SaveFittingCountry(new IsoCountry { Alpha2Code = "DE" });
        await Get<IConsentStatusService>().SetOperationalConsentStatus(featureKey, ConsentStatus.Consented);
        await Get<IConsentStatusService>().SetDataCollectionConsentStatus(featureKey, ConsentStatus.Consented);
    }

    public void Dispose()
    {
        Server.Dispose();
        SQLiteAsyncConnection.ResetPool();
        Directory.Delete(_folder, true);
    }

    private sealed class GeneralConfiguration(string featureKey) : AbstractConsentConfiguration
    {
        public override string[] FeaturesSupported { get; set; } = { featureKey };
        public override UiInfo UiInfo { get; set; } = new UiInfo("Consent", "DataCollection");
        public override string ServiceNameLink { get; set; } = featureKey;
    }

    private sealed class RegulatoryUrl(string url) : IRegulatoryDataApiUrl
    {
        public string GetRegulatoryDataPathToApi => url;
    }
}

internal sealed class ContextProvider : IHearingAidContextProvider
{
    public IHearingAidContext HearingAidContext { get; } = new Context();

    private sealed class Context : IHearingAidContext
    {
        public bool IsBinaural { get; set; } = true;
        public string MonauralSide { get; set; }
        public string SerialNumberLeft { get; set; } = "SN-L";
        public string SerialNumberRight { get; set; } = "SN-R";
        public string ModelNameLeft { get; set; } = "Model";
        public string ModelNameRight { get; set; } = "Model";
        public string PlatformLeft { get; set; } = "P1";
        public string PlatformRight { get; set; } = "P1";
        public string ManufacturerName { get; set; } = "Brand";
        public Version FirmwareVersionLeft { get; set; } = new(1, 2);
        public Version FirmwareVersionRight { get; set; } = new(1, 2);
        public string PlatformString => PlatformLeft;
        public Version RulesetVersionLeft { get; set; }
        public Version RulesetVersionRight { get; set; }
        public string UniqueIdLeft { get; set; }
        public string UniqueIdRight { get; set; }
        public string FamilyLeft { get; set; }
        public string FamilyRight { get; set; }
        public PairingType PairingType { get; set; }
        public bool ConnectedToTelecare { get; set; }
    }
}

internal sealed class AppMetaDataProvider : IAppMetaDataProvider, IAppMetaData
{
    public string SoftwareVersion => "3.1";
    public string SoftwareIdentification => "app";
    public string OsType => "Android";
    public string OsVersion => "15";
    public string ConsenteeId => "c-1";
    public string InstallationId => "i-1";
    public Task<IAppMetaData> GetAppMetaData() => Task.FromResult<IAppMetaData>(this);
}

internal sealed class InMemoryConfigurationService : IConfigurationService
{
    private readonly Dictionary<string, object> _values = new();
    public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;
    public Task<T> GetConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.TryGetValue(key.Id, out var value) ? (T)value : key.DefaultValue);
    public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        _values[key.Id] = value;
        return Task.CompletedTask;
    }
    public Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.ContainsKey(key.Id));
    public Task DeleteConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.Remove(key.Id));
}

internal sealed class Connectivity : IInternetConnectivityWatchdog
{
    public bool IsConnected { get; set; } = true;
    public event EventHandler<InternetConnectivityState> InternetConnectivityChanged;
    public Task<bool> IsInternetConnected() => Task.FromResult(IsConnected);
}

/// <summary>
/// Navigation and texts are not part of these jobs.
/// </summary>
internal sealed class NoNavigation : INavigationService, IPopupNavigationService, ILocalizationService
{
    public event EventHandler<PopupNavigationEventArgs> Pushed;
    public event EventHandler<PopupNavigationEventArgs> Popped;
    public Task NavigateAsync(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task GoBackAsync() => Task.CompletedTask;
    public Task<bool> IsPageOnNavigationStack(string viewPath) => Task.FromResult(false);
    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task SetRootView(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task PopToRootAsync() => Task.CompletedTask;
    public Task ShowPopupAsync(string viewPath, object viewModel = null, bool animate = true) => Task.CompletedTask;
    public Task RemovePopupAsync() => Task.CompletedTask;
    public Task RemovePopupAsync(bool animate) => Task.CompletedTask;
    public Task RemovePopupAsync(IPopupPage popupPage) => Task.CompletedTask;
    public Task RemovePopupAsync(IPopupPage popupPage, bool animate) => Task.CompletedTask;
    public Task RemoveAllPopupAsync(bool animate = true) => Task.CompletedTask;
    public string GetLocalizedString(string key) => key;
    public string GetLocalizedStringByExplicitCultureInfo(System.Globalization.CultureInfo cultureInfo, string key) => key;
}

/// <summary>
/// Backend stand-in on 127.0.0.1: JSON for GET paths, a set status for POSTs, every request
/// recorded.
/// </summary>
internal sealed class LoopbackServer : IDisposable
{
    private readonly HttpListener _listener = new();

    public LoopbackServer()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        Url = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(Url);
        _listener.Start();
        _ = Serve();
    }

    public string Url { get; }
    public Dictionary<string, string> Json { get; } = new();
    public HttpStatusCode PostStatus { get; set; } = HttpStatusCode.Created;
    public List<(string Path, Dictionary<string, string> Headers, string Body)> Posts { get; } = new();

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }

            var request = context.Request;
            if (request.HttpMethod == "POST")
            {
                var body = await new StreamReader(request.InputStream).ReadToEndAsync();
                lock (Posts)
                {
                    Posts.Add((request.Url.AbsolutePath, request.Headers.AllKeys.ToDictionary(k => k, k => request.Headers[k]), body));
                }
                context.Response.StatusCode = (int)PostStatus;
            }
            else if (Json.TryGetValue(request.Url.AbsolutePath, out var json))
            {
                var bytes = Encoding.UTF8.GetBytes(json);
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes);
            }
            else
            {
                context.Response.StatusCode = 404;
            }

            context.Response.Close();
        }
    }

    public void Dispose() => _listener.Close();
}
