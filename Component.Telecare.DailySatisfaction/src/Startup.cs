/*
 * Registers the daily satisfaction services and view models with the dependency injection
 * container. ConfigureServices adds the services first and the view models second. Every service
 * registered here is a singleton, so all consumers share one instance for the container's
 * lifetime. Configure receives the built provider and does no work.
 */
using System;
using Component.Branding.Abstractions.ColorPalette;
using Component.Contracts;
using Component.Core.Services;
using Component.Telecare.DailySatisfaction.Resources;
using Component.Telecare.DailySatisfaction.Services;
using Component.Telecare.DailySatisfaction.Services.Interfaces;
using Component.Telecare.DailySatisfaction.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Telecare.DailySatisfaction;

public static class Startup
{
    public static void ConfigureServices(IServiceCollection services)
    {
        RegisterServices(services);
        RegisterViewModel(services);
    }

    private static void RegisterViewModel(IServiceCollection services)
    {
        // TrainingViewModel is a singleton, so one instance and its state are shared for the
        // container's lifetime. The questionnaire view model is transient, so each resolution
        // creates a new instance.
        services.AddSingleton<TrainingViewModel>();
        services.AddTransient<DailySatisfactionQuestionnaireViewModel>();
    }

    private static void RegisterServices(IServiceCollection services)
    {
        // If another module registers one of these interfaces again, the last registration wins
        // when a single instance is resolved.
        services.AddSingleton<IBackendUrlService, BackendUrlService>();
        services.AddSingleton<IDailySatisfactionStorageService, DailySatisfactionStorageService>();
        services.AddSingleton<IDailySatisfactionLocalDataManager, DailySatisfactionLocalDataManager>();
        services.AddSingleton<IDailySatisfactionRemoteDataManager, DailySatisfactionRemoteDataManager>();
        services.AddSingleton<IDailySatisfactionRepository, DailySatisfactionRepository>();
        services.AddSingleton<IDatabaseStorageService, DatabaseStorageService>();
        services.AddSingleton<IColorMapping, DefaultColorMapping>();
        services.AddSingleton<IColorPalette, ColorPalette>();
    }

    /// <summary>
    /// Runs after the container is built and takes the provider, but the body is empty.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {

    }
}
