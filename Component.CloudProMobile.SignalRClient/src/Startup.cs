/*
 * Registers the hub connection wrapper, its factory and both hub clients as singletons, so each
 * resolves to one shared instance per container.
 */
using Component.CloudProMobile.SignalRClient.Contracts;
using Component.CloudProMobile.SignalRClient.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Component.CloudProMobile.SignalRClient
{
    public static class Startup
    {
        public static void ConfigureServices(IServiceCollection serviceCollection)
        {
            serviceCollection.AddSingleton<IHubConnectionWrapper, HubConnectionWrapper>();
            serviceCollection.AddSingleton<IHubConnectionWrapperFactory, HubConnectionWrapperFactory>();
            serviceCollection.AddSingleton<ISignalRClient, Services.SignalRClient>();
            serviceCollection.AddSingleton<IRFRequestTriggerService, RFRequestTriggerService>();
        }
    }
}
