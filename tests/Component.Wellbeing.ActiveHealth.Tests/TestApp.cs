using Component.Branding.Abstractions.ColorPalette;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Onboarding;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.Services;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.DeviceReadout.Tests;
using Microsoft.Extensions.DependencyInjection;
using NSubstitute;
using ActiveHealthStartup = Component.Wellbeing.ActiveHealth.Startup;

namespace Component.Wellbeing.ActiveHealth.Tests;

/// <summary>
/// The services as the active-health Startup registers them, with the theme from a plain palette,
/// configuration in memory, texts that are their keys and recorded popups.
/// </summary>
internal sealed class TestApp : IDisposable
{
    public TestApp()
    {
        var services = new ServiceCollection().AddLogging();
        ActiveHealthStartup.ConfigureServices(services);
        var branding = Substitute.For<Component.Branding.Abstractions.IBrandingService>();
        branding.GetColorPalette().Returns(new ColorPalette());
        Localization.GetLocalizedString(Arg.Any<string>()).Returns(c => c.ArgAt<string>(0));
        Localization.GetLocalizedString("Wellbeing_ActivityTile_GoalAchieved").Returns("{0} %");
        var uiThread = Substitute.For<IUiThreadService>();
        uiThread.ExecuteOnUiThread(Arg.Any<Action>()).Returns(c => { c.ArgAt<Action>(0)(); return Task.CompletedTask; });
        services.AddSingleton<IThemeProvider>(new ThemeProvider(branding));
        services.AddSingleton(uiThread);
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton(Localization);
        services.AddSingleton(Popups);
        services.AddSingleton(Tracking);
        services.AddSingleton(Onboarding);
        services.AddSingleton(Substitute.For<INavigationService>());
        services.AddSingleton(Substitute.For<IDeviceInformationService>());
        services.AddSingleton(Substitute.For<ICultureInfoService>());
        services.AddSingleton(Substitute.For<IDateTimeProvider>());
        services.AddSingleton(Substitute.For<ITimerFactory>());
        services.AddSingleton(Substitute.For<IDataReadoutLifecycle>());
        services.AddSingleton(Substitute.For<IWellbeingDataService>());
        services.AddSingleton(Substitute.For<IConnectionStateProvider>());
        services.AddSingleton(Substitute.For<IApplicationLifecycle>());
        services.AddSingleton(Substitute.For<IHearingSystemFeatureService>());
        Services = services.BuildServiceProvider();
        ActiveHealthStartup.Configure(Services);
    }

    public ServiceProvider Services { get; }

    public InMemoryConfigurationService Configuration { get; } = new();

    public ILocalizationService Localization { get; } = Substitute.For<ILocalizationService>();

    public IPopupNavigationService Popups { get; } = Substitute.For<IPopupNavigationService>();

    public IWellbeingDataTrackingService Tracking { get; } = Substitute.For<IWellbeingDataTrackingService>();

    public IOnboardingService Onboarding { get; } = Substitute.For<IOnboardingService>();

    public T Get<T>() => Services.GetRequiredService<T>();

    public void Dispose() => Services.Dispose();
}
