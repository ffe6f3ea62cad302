using Component.Branding.Abstractions;
using Component.Contracts;
using Component.Telecare.DailySatisfaction.Maui.Views;
using Component.Telecare.DailySatisfaction.Resources;
using Microsoft.Extensions.DependencyInjection;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace Component.Telecare.DailySatisfaction.Maui;

/// <summary>
/// The daily satisfaction's entry points for the MAUI app.
/// </summary>
public static class Startup
{
    private static IServiceProvider _serviceProvider;

    /// <summary>
    /// Adds the daily satisfaction's services.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services)
    {
        DailySatisfaction.Startup.ConfigureServices(services);
        services.AddTransient<DailySatisfactionQuestionnairePage>();
    }

    /// <summary>
    /// Configures the daily satisfaction once the container is built.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        DailySatisfaction.Startup.Configure(serviceProvider);
        serviceProvider.GetRequiredService<IViewRepository>().Register<DailySatisfactionQuestionnairePage>(NavigationPaths.DailySatisfactionQuestionnaire).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Adds the daily satisfaction's brand colours to the app's resources.
    /// </summary>
    public static async Task LoadResources()
    {
        var brandingService = _serviceProvider.GetRequiredService<IBrandingService>();
        var colorMapper = _serviceProvider.GetRequiredService<IColorMapper>();
        var colorPalette = await brandingService.GetColorPalette();
        Application.Current!.Resources.MergedDictionaries.Add((ResourceDictionary)colorMapper.MapColorPaletteToComponentColorMapping(
            colorPalette, _serviceProvider.GetRequiredService<IColorMapping>(), "Telecare.DailySatisfaction"));
    }
}
