/*
 * Adds the MAUI implementations to the core service registrations. At startup it loads shared
 * resources into the running app, runs core configuration, then resolves the view repository.
 * ConfigureServices must run before the provider is built.
 */
using System.Diagnostics.CodeAnalysis;
using Component.AudioVideoCall.Maui.Views;
using Component.Contracts;
using Component.Permission.Abstractions;
using Component.Permission.Maui;
using Component.Telecare.Core.MAUI.Resources;
using Microsoft.Extensions.DependencyInjection;

namespace Component.AudioVideoCall.Maui
{
    ///<exclude/>
    [ExcludeFromCodeCoverage]
    public static class Startup
    {
        public static void ConfigureServices(IServiceCollection services)
        { 
            Core.Startup.ConfigureServices(services);

            // Added after the core registrations, so these win single-service resolution if core
            // registered the same interfaces.
            services.AddSingleton<IPermissionManager, PermissionManager>(); 
             
            services.AddSingleton<IPermissions, PermissionsImplementation>();
            services.AddSingleton<IMainThread, MainThreadImplementations>();
        }

        public static void Configure(IServiceProvider serviceProvider)
        {
            // Needs a running Application, since Application.Current is dereferenced here.
            ResourceDictionaryLoader.Init(Application.Current.Resources);  
            Core.Startup.Configure(serviceProvider); 
            // The result is discarded; this only forces construction now and throws if
            // IViewRepository is unregistered.
            serviceProvider.GetRequiredService<IViewRepository>();
        }
    }
}
