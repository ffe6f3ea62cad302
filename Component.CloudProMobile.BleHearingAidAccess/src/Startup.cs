/*
 * Registers the hearing-aid wrapper and the access class as singletons, so each container hands
 * out one shared instance per interface.
 */
using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.CloudProMobile.BleHearingAidAccess;

public static class Startup
{
    public static void ConfigureServices(IServiceCollection serviceCollection)
    {
        serviceCollection.AddSingleton<IBleHearingAid, BleHearingAid>();

        serviceCollection.AddSingleton<IBleHearingAidAccess, BleHearingAidAccess>();
    }
}
