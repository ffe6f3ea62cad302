using DryIoc;
using Microsoft.Extensions.DependencyInjection;

namespace DRALADEX.Core.Components;

/// <summary>
/// Wires the app core's components into the app.
/// </summary>
public static class ComponentsStartup
{
    /// <summary>
    /// Adds the app core's services to the MAUI builder.
    /// </summary>
    public static MauiAppBuilder ConfigureComponentsServices(MauiAppBuilder builder)
    {
        return builder;
    }

    /// <summary>
    /// Adds the app core's component services.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services)
    {
    }

    /// <summary>
    /// Configures the app core's components once the container is built.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
    }

    /// <summary>
    /// Adds the app core's resources to the app's resources.
    /// </summary>
    public static void RegisterResourceDictionary(DryIoc.IContainer container, ResourceDictionary resources)
    {
    }
}
