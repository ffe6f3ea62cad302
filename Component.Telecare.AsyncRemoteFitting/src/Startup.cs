/*
 * Registers this component's view models, services and utilities with the dependency injection
 * container, mapping each interface to its implementation. ConfigureServices must run on the
 * service collection before the provider is built, because registrations added after that point
 * are not seen by the built provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Services;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Utils;
using Component.Telecare.AsyncRemoteFitting.ViewModels;

namespace Component.Telecare.AsyncRemoteFitting;

public static class Startup
{
    public static void ConfigureServices(IServiceCollection services)
    {
        // viewModels
        services.AddSingleton<NewUpdateAvailableViewModel>();
        // Singleton view models yield one instance per container, so any state held in them
        // persists across every resolution and page visit.
        services.AddSingleton<UpdateInfoPopupViewModel>();
        services.AddSingleton<AsyncRemoteTuningViewModel>();
        services.AddSingleton<ErrorViewModel>();

        // services
        services.AddSingleton<IBackendUrlService, BackendUrlService>();
        // Transient registrations create a new instance on each resolution, so each caller gets
        // its own chain builder, chain provider or navigation action service.
        services.AddTransient<IPreconditionChainBuilder, PreconditionChainBuilder>();
        services.AddTransient<IPreconditionsChainProvider, PreconditionsChainProvider>();
        services.AddSingleton<IAsyncWebClient, AsyncWebClient>();
        services.AddTransient<INavigationActionService, NavigationActionService>();
        services.AddSingleton<IJwtTokenHandlerService, JwtTokenHandlerService>();

        // utils
        services.AddSingleton<IFapiRequestDataDeserializer, FapiRequestDataDeserializer>();

        services.AddSingleton<IFittingSettingsApplier, FittingSettingsApplier>();
        services.AddSingleton<IAsyncFittingDataCollectionService, AsyncFittingDataCollectionService>();
    }

    [ExcludeFromCodeCoverage]
    public static void Configure(IServiceProvider serviceProvider)
    {
    }
}
