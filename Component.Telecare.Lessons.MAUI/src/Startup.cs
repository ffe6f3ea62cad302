using Component.Branding.Abstractions;
using Component.Contracts;
using Component.Telecare.Lessons.Helpers;
using Component.Telecare.Lessons.MAUI.Views;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Telecare.Lessons.MAUI;

/// <summary>
/// Registers the lesson pages and their routes and loads their colours.
/// </summary>
public static class Startup
{
    public static IServiceProvider ServiceProvider { get; private set; }

    public static void ConfigureServices(IServiceCollection services)
    {
        Lessons.Startup.ConfigureServices(services);
        services.AddTransient<HearingLessonsPage>();
        services.AddTransient<HearingLessonDetailPage>();
    }

    public static void Configure(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
        Lessons.Startup.Configure(serviceProvider);

        var register = serviceProvider.GetRequiredService<IViewRepository>();
        register.Register<HearingLessonsPage>(NavigationPaths.HearingLessons).GetAwaiter().GetResult();
        register.Register<HearingLessonDetailPage>(NavigationPaths.LessonDetails).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Adds the brand's "Lessons.*" colours and the tab shadow to the app's resources.
    /// </summary>
    public static async Task LoadResources()
    {
        var brandingService = ServiceProvider.GetRequiredService<Branding.Abstractions.IBrandingService>();
        var colorMapper = ServiceProvider.GetRequiredService<IColorMapper>();
        var colorPalette = await brandingService.GetColorPalette();

        var resources = Application.Current!.Resources;
        resources.MergedDictionaries.Add((ResourceDictionary)colorMapper.MapColorPaletteToComponentColorMapping(colorPalette, new DefaultColorMapping(colorPalette), "Lessons"));
        resources["Telecare.Lessons.PrimaryShadow"] = new Shadow { Brush = Brush.Black, Offset = new Point(0, 2), Radius = 4, Opacity = 0.2f };
    }
}
