/*
 * Registers the wellbeing state handler as a singleton, so a single instance subscribes to
 * connection changes and serves every request for the interface.
 */
using Component.Wellbeing.Abstractions.Interfaces;
using Component.Wellbeing.Core.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Wellbeing.Core;

public static class Startup
{
    public static void AddWellbeingCore(this IServiceCollection services)
    {
        services.AddSingleton<IWellbeingComponentStateHandler, WellbeingComponentStateHandler>();
    }
}
