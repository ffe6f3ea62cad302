/*
 * Registers the MAUI branding services on top of the base branding registrations and starts
 * branding. ConfigureServices must run before Apply, because Apply resolves the branding service
 * with GetRequiredService from the provider held by Component.Branding.Startup, and that call
 * throws when the service is missing. All registrations here are singletons, so one
 * ApplyBrandingService and its configuration subscription serve the whole app.
 */
using Component.Branding.Abstractions;
using Component.Branding.Extension;
using Component.Branding.Maui.Service;
using Component.Branding.Maui.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Branding.Maui;

public static class Startup
{
    public static void ConfigureServices(IServiceCollection services)
    {
        Component.Branding.Startup.ConfigureServices(services);
        services.AddSingleton<IApplyBrandingService, ApplyBrandingService>();
        services.AddSingleton<IApplyColorService, ApplyColorService>();

        services.AddSingleton<IColorMapper, ColorMapper>();
        services.AddSingleton<IActiveBrandProvider, ActiveBrandProvider>();
        services.AddSingleton<ISubBrandService, SubBrandService>();
    }

    public static void Configure(IServiceProvider serviceProvider)
    {
        Component.Branding.Startup.Configure(serviceProvider);
    }

    public static void Apply() =>
        Component.Branding.Startup.ServiceProvider.GetRequiredService<IApplyBrandingService>().ApplyBranding().FireAndForgetSafeAsync();
}
