using Component.Contracts;
using Component.HaDataProvider.Maui.Views;
using Component.HaDataProvider.Utils;
using Microsoft.Extensions.DependencyInjection;

namespace Component.HaDataProvider.Maui.Platforms;

/// <summary>
/// The HA data provider's entry points for the MAUI app.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Adds the HA data provider's services to the app.
    /// </summary>
    public static MauiAppBuilder AddHaDataProvider(MauiAppBuilder builder)
    {
        HaDataProvider.Startup.ConfigureServices(builder.Services);
        builder.Services.AddSingleton<Services.IPlatformService, PlatformService>();
        builder.Services.AddSingleton<Utils.IApplicationLaunchHelper, ApplicationLaunchHelper>();
        return builder;
    }

    /// <summary>
    /// Configures the HA data provider once the container is built, with the partner consent's page
    /// and confirmation popup at their paths.
    /// </summary>
    public static void ConfigureHaDataProvider(IServiceProvider serviceProvider)
    {
        HaDataProvider.Startup.Configure(serviceProvider);
        var viewRepository = serviceProvider.GetRequiredService<IViewRepository>();
        viewRepository.Register<FenroRenConsentPage>(NavigationConstants.FenroRenWearingTimeConsentPage).GetAwaiter().GetResult();
        viewRepository.Register<FenroRenConfirmationPopup>(NavigationConstants.FenroRenWearingTimeConfirmationPopup).GetAwaiter().GetResult();
    }
}
