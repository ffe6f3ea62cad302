using System.Reflection;
using Component.Consent.Abstraction.Models;
using Component.Consent.Tests;
using Component.Contracts;
using Component.Core.MAUI.Services;
using Component.Core.Services;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;
using Mopups.Services;
using Telecare.Tests;

namespace Component.Consent.Maui.Tests;

/// <summary>
/// The consent component and its views as the app joins them: the core MAUI navigation over a
/// navigation page, the views registered by the views' Startup, in-memory core services and a
/// local stand-in of the consent backend.
/// </summary>
internal sealed class ConsentViewsApp
{
    public const string LegalTexts = """
        {"Identifier":"tc","LegalText":{
          "en":{"Version":"2.1","Title":"Data EN","Text":"Share <a href='https://example.org/terms'>terms</a>"},
          "de":{"Version":"2.1","Title":"Daten DE","Text":"Teilen DE"}}}
        """;

    private sealed class TelecareConfiguration : AbstractConsentConfiguration
    {
        public override string[] FeaturesSupported { get; set; } = { "Telecare" };
        public override UiInfo UiInfo { get; set; } = new UiInfo(ViewPaths.OperationalConsentPage, ViewPaths.DataCollectionConsentPage);
        public override string ServiceNameLink { get; set; } = "telecare";
    }

    private ConsentViewsApp()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        typeof(DeviceInfo).GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new object[] { new HostDeviceInfo() });
        new Application().MainPage = new NavigationPage(new ContentPage());
        MopupService.Instance.PopAllAsync().Wait();
        Backend.Responses["/api/legal-text/telecare"] = LegalTexts;
        Backend.Responses["/api/fitting-country/DE"] = """{"CountryCode":"DE","IsPseudonymousDataCollectionAllowed":true,"IsAnonymousDataCollectionAllowed":true}""";

        var services = new ServiceCollection();
        services.AddLogging();
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<ILocalizationService>(new DictionaryLocalizationService());
        services.AddSingleton<IInternetConnectivityWatchdog>(new SwitchableConnectivity());
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        services.AddSingleton<IRestClientService>(new RestClientService(new HttpClient(Backend) { BaseAddress = new Uri("http://127.0.0.1:5080") }));
        services.AddSingleton<IViewRepository>(provider => new ViewRepository(provider));
        services.AddSingleton<INavigationService, NavigationService>();
        services.AddSingleton<IPopupNavigationService, PopupNavigationService>();
        Component.Consent.Startup.ConfigureServices(services);
        Services = services.BuildServiceProvider();
        Component.Consent.Startup.Configure(Services);
    }

    public IServiceProvider Services { get; private set; }
    public InMemoryConfigurationService Configuration { get; } = new();
    public BackendHandler Backend { get; } = new();

    public IReadOnlyList<Page> Stack => Application.Current.MainPage.Navigation.NavigationStack;

    public Page Top => Stack[^1];

    /// <summary>
    /// The app with the Telecare feature registered and, unless told otherwise, Germany saved as
    /// fitting country.
    /// </summary>
    public static async Task<ConsentViewsApp> Start(bool withFittingCountry = true)
    {
        var app = new ConsentViewsApp();
        await Startup.RegisterViews(app.Get<IViewRepository>());
        await app.Get<Abstraction.IConsentRegistrationService>().Register("Telecare", new TelecareConfiguration());
        if (withFittingCountry)
        {
            await app.Get<Abstraction.Services.IFittingCountryService>().SaveFittingCountry(new IsoCountry { Alpha2Code = "DE", EnglishShortName = "Germany" });
        }

        return app;
    }

    public T Get<T>() => Services.GetRequiredService<T>();

    /// <summary>
    /// Waits until the condition holds, as pages load their view models in the background.
    /// </summary>
    public static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 200 && !condition(); i++)
        {
            await Task.Delay(10);
        }

        Assert.True(condition());
    }
}
