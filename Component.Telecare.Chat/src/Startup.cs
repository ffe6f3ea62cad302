/*
 * Registers the chat module's services and view models with the dependency injection container.
 * All but one are singletons, so a single instance of each repository, data manager, database
 * service and shared view model lives for the life of the provider. ConfigureServices must run
 * before the provider is built, and Configure then receives the built provider.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Chat.ViewModels;
using Component.Telecare.Core.ViewModels;
using Component.Contracts;
using Component.Core.Services;
using Component.Telecare.Chat.Services;

namespace Component.Telecare.Chat;

public static class Startup
{
    public static void ConfigureServices(IServiceCollection services)
    {
        services.AddSingleton<IChatHistory, ChatHistory>();
        services.AddSingleton<IChatRepository, ChatRepository>();
        services.AddSingleton<IChatLocalDataManager, ChatLocalDataManager>();
        services.AddSingleton<IChatRemoteDataManager, ChatRemoteDataManager>();
        services.AddSingleton<IEqualizerSettingsRepository, EqualizerSettingsRepository>();
        services.AddSingleton<IEqualizerSettingsRemoteDataManager, EqualizerSettingsRemoteDataManager>();
        // As a singleton, this view model keeps its state across every resolution and navigation.
        services.AddSingleton<AudiologistViewModel>();
        // Transient, so each resolution creates a fresh AudiologistInfoViewModel with no state
        // carried over from earlier visits.
        services.AddTransient<AudiologistInfoViewModel>();
        services.AddSingleton<AudiologistImageAndNameViewModel>();
        services.AddSingleton<ActivityLoaderDialogViewModel>();
        services.AddSingleton<IChatDatabaseService, ChatDatabaseService>();
        services.AddSingleton<IDatabaseStorageService, DatabaseStorageService>();
        services.AddSingleton<IBackendUrlService, BackendUrlService>();
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        services.AddSingleton<IChatSession, ChatSession>();
        services.AddSingleton<IChatElementFactory, ChatElementFactory>();
        services.AddSingleton<IApplyFourBandEqualizerSettingsService, ApplyFourBandEqualizerSettingsService>();
        services.AddSingleton<ILaunchUrlService, LaunchUrlService>();
    }

    /// <summary>
    /// Empty body: no setup runs against the built provider.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
    }
}
