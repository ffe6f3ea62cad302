using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Enums;
using Component.Contracts;
using Component.Telecare.Chat.Helper;
using Component.Telecare.Chat.Maui.Resources;
using Component.Telecare.Chat.Maui.Views;
using Microsoft.Extensions.DependencyInjection;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace Component.Telecare.Chat.Maui;

/// <summary>
/// Registers the chat pages and their routes and loads their templates and colours.
/// </summary>
public static class Startup
{
    public static IServiceProvider ServiceProvider { get; private set; }

    public static void ConfigureServices(IServiceCollection services)
    {
        Chat.Startup.ConfigureServices(services);
        services.AddTransient<AudiologistView>();
        services.AddTransient<AudiologistInfoView>();
    }

    public static void Configure(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
        Chat.Startup.Configure(serviceProvider);
        Core.MAUI.Startup.Configure(serviceProvider);

        var viewRepository = serviceProvider.GetRequiredService<IViewRepository>();
        viewRepository.Register<AudiologistView>(NavigationPaths.AudiologistView).GetAwaiter().GetResult();
        viewRepository.Register<AudiologistInfoView>(NavigationPaths.AudiologistInfoView).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Adds the shared Telecare resources, the chat's templates and the brand's "Telecare.Chat.*"
    /// colours to the app's resources.
    /// </summary>
    public static async Task LoadResources()
    {
        var brandingService = ServiceProvider.GetRequiredService<IBrandingService>();
        var colorMapper = ServiceProvider.GetRequiredService<IColorMapper>();
        var brandInfo = await brandingService.GetBrandInfo();
        var colorPalette = await brandingService.GetColorPalette();

        var resources = Application.Current!.Resources;
        Core.MAUI.Resources.ResourceDictionaryLoader.Init(resources);
        resources.MergedDictionaries.Add(new AudiologistListViewDataTemplateResourceDictionary());
        resources.MergedDictionaries.Add(new ChatElementTemplatesResourceDictionary());
        resources.MergedDictionaries.Add((ResourceDictionary)colorMapper.MapColorPaletteToComponentColorMapping(
            colorPalette, CreateColorMapping(brandInfo.DisplayId, colorPalette), "Telecare.Chat"));
    }

    private static IColorMapping CreateColorMapping(BrandDisplayId? brandDisplayId, IColorPalette colorPalette)
    {
        return brandDisplayId == BrandDisplayId.Evvidor ? new EvvidorColorMapping(colorPalette) : new DefaultColorMapping(colorPalette);
    }
}
