using Component.CloudProMobile.CloudProgrammer.Contracts;
using Component.CloudProMobile.CloudProgrammer.Services;
using Component.CloudProMobile.SignalRClient.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.CloudProMobile.CloudProgrammer;

/// <summary>
/// Registers the cloud programmer. The options, the inactivity countdown (shared with the SignalR
/// client) and the session services are singletons.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Adds the cloud programmer's services.
    /// </summary>
    public static void ConfigureServices(IServiceCollection serviceCollection)
    {
        serviceCollection.AddSingleton<ICloudProgrammerOptionsProvider, CloudProgrammerOptionsProvider>();
        serviceCollection.AddSingleton<IDelayedCallback, DelayedCallback>();
        serviceCollection.AddTransient<ISemaphoreSlimWrapper, SemaphoreSlimWrapper>();
        serviceCollection.AddSingleton<ICloudConnectionService, CloudConnectionService>();
        serviceCollection.AddSingleton<ICloudProgrammerService, CloudProgrammerService>();
        serviceCollection.AddSingleton<IRemoteFittingNotifier, RemoteFittingNotifier>();
    }
}
