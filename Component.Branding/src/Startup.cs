/*
 * Registers the branding service as a singleton and keeps the built service provider in a static
 * property, so code outside dependency injection, such as the fire-and-forget error logging, can
 * resolve services.
 */
using Component.Branding.Abstractions;
using Component.Branding.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Branding
{
    public static class Startup
    {
        public static IServiceProvider ServiceProvider { get; internal set; }

        public static void ConfigureServices(IServiceCollection services)
        {
            // As a singleton, one brand cache is shared by every consumer.
            services.AddSingleton<IBrandingService, BrandingService>();
        }

        public static void Configure(IServiceProvider serviceProvider)


        {
            // Must be called before any fire-and-forget fault is logged, because TaskExtension
            // reads this provider.
            ServiceProvider = serviceProvider;
        }
    }
}
