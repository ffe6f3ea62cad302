using System;
using Component.Wellbeing.Abstractions.Interfaces;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using ActiveHealthStartup = Component.Wellbeing.ActiveHealth.Startup;

namespace Component.Wellbeing.ActiveHealth.MAUI;

/// <summary>
/// Adds the active-health screens to the app: their view models and services, the colour theme and
/// the theme resources.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Registers the active-health view models and services with the app.
    /// </summary>
    public static MauiAppBuilder AddActiveHealth(MauiAppBuilder builder)
    {
        ActiveHealthStartup.ConfigureServices(builder.Services);
        builder.Services.AddSingleton<IThemeProvider, ThemeProvider>();
        builder.Services.AddSingleton<IResourceInitializer, ResourceInitializer>();
        return builder;
    }

    /// <summary>
    /// Hands the built provider to the active-health part.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        ActiveHealthStartup.Configure(serviceProvider);
    }

    /// <summary>
    /// The active-health screens draw with the app's fonts and SkiaSharp's fallback fonts, so no
    /// font of their own is added.
    /// </summary>
    public static MauiAppBuilder RegisterWellbeingFonts(MauiAppBuilder builder)
    {
        return builder;
    }
}
