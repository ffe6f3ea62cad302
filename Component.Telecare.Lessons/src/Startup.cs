/*
 * Registers the lessons component's view models and services with the dependency-injection
 * container.
 */
using System;
using Component.Branding.Abstractions.ColorPalette;
using Microsoft.Extensions.DependencyInjection;
using Component.Telecare.Lessons.Helpers;
using Component.Telecare.Lessons.Services;
using Component.Telecare.Lessons.Services.Interfaces;
using Component.Telecare.Lessons.ViewModels;
using Component.Telecare.Lessons.ViewModels.Charts;

namespace Component.Telecare.Lessons;

public static class Startup
{
    /// <summary>
    /// Registration order does not affect resolution here, because no interface is registered twice
    /// within this method.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services)
    {
        RegisterViewModels(services);
        RegisterServices(services);
    }

    /// <summary>
    /// View models are transient, so each resolution, such as each page visit, gets a fresh
    /// instance with no leftover state.
    /// </summary>
    static void RegisterViewModels(IServiceCollection services)
    {
        services.AddTransient<HearingLessonsViewModel>();
        services.AddTransient<HearingLessonDetailsViewModel>();
        services.AddTransient<RatingAnswersViewModel>();
        services.AddTransient<RatingSuccessViewModel>();
        services.AddTransient<CircularProgressChartViewModel>();
    }

    /// <summary>
    /// Services are singletons, so one instance is shared across the container's lifetime. The
    /// colour mapping and palette are also registered here; if another module registers the same
    /// interface, a single GetService call returns whichever registration came last.
    /// </summary>
    static void RegisterServices(IServiceCollection services)
    {
        services.AddSingleton<IHearingLessonDataRepository, HearingLessonDataRepository>();
        services.AddSingleton<IHearingLessonDetailRemoteDataManager, HearingLessonDetailRemoteDataManager>(); 
        services.AddSingleton<ILessonDatabaseService, LessonDatabaseService>();
        services.AddSingleton<IHearingLessonDetailLocalDataManager, HearingLessonDetailLocalDataManager>();
        services.AddSingleton<IBackendUrlService, BackendUrlService>();
        services.AddSingleton<IColorMapping, DefaultColorMapping>();
        services.AddSingleton<IColorPalette, ColorPalette>();
    }
    
    /// <summary>
    /// Performs no setup after the container is built.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider) { }
}
