using System;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Repositories;
using Component.Consent.Abstraction.Services;
using Component.Consent.Repositories;
using Component.Consent.Services;
using Component.Consent.ViewModels;
using Component.Contracts;
using Component.Consent.ViewModels.DataCollection;
using Component.Consent.ViewModels.Operational;
using Component.Consent.ViewModels.PrivacyManagement;
using Component.Consent.ViewModels.PrivacyManagement.FeaturePrivacySettings;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Consent;

/// <summary>
/// Service registration of the consent component.
/// </summary>
public static class Startup
{
    /// <summary>
    /// The app's provider, set by <see cref="Configure"/>.
    /// </summary>
    public static IServiceProvider ServiceProvider { get; private set; }

    /// <summary>
    /// Registers the consent services. The app supplies the core services they use
    /// (configuration, navigation, localization, REST clients, connectivity, date and time).
    /// </summary>
    public static void ConfigureServices(IServiceCollection services)
    {
        services.AddSingleton<ConfigurationRepository>();
        services.AddSingleton<IConfigurationRepository>(provider => provider.GetRequiredService<ConfigurationRepository>());
        services.AddSingleton<IConsentRegistrationService, ConsentRegistrationService>();
        services.AddSingleton<IConsentTextService, ConsentTextService>();
        services.AddSingleton<IConsentStatusService, ConsentStatusService>();
        services.AddSingleton<IConsentNavigationService, ConsentNavigationService>();
        services.AddSingleton<IFittingCountryService, FittingCountryService>();
        services.AddSingleton<ConsentService>();
        services.AddSingleton<IConsentService>(provider => provider.GetRequiredService<ConsentService>());
        services.AddSingleton<IOperationalConsentService>(provider => provider.GetRequiredService<ConsentService>());
        services.AddSingleton<IConsentManagementService, ConsentManagementService>();
        services.AddTransient<PrivacyNoticeViewModel>();
        services.AddTransient<TermsAndConditionsViewModel>();
        services.AddTransient<ConsentSwitchViewModel>();
        services.AddTransient<DataCollectionConsentPageViewModel>();
        services.AddTransient<DataCollectionViewModel>();
        services.AddTransient<OperationalConsentSetupViewModel>();
        services.AddTransient<GeneralConsentViewModel>();
        services.AddTransient<LanguageSearchViewModel>();
        services.AddTransient<WebViewPopUpPageViewModel>();
        services.AddTransient<FeaturePrivacySettingsViewModel>();
        services.AddTransient(provider => new ConsentManagementSettingsPageViewModel(provider.GetRequiredService<ConfigurationRepository>(),
            provider.GetRequiredService<IConsentManagementService>(), provider.GetRequiredService<ILocalizationService>()));
    }

    /// <summary>
    /// Keeps the app's provider for code that cannot take constructor injection.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
    }
}
