/*
 * Wires the debug pages into dependency injection and the view repository. AddDebugPages registers
 * view-models, pages and the log and file services as transient, so each resolution yields a new
 * instance, and returns the same collection for chaining. RegisterDebugPages then maps the fake
 * hearing-aids and fake streaming pages to their view paths.
 */
using Microsoft.Extensions.DependencyInjection;
using DRALADEX.Core.DebugPages.Contracts;
using DRALADEX.Core.DebugPages.Services;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.DebugPages.Contracts;
using DRALADEX.Navigation.Contracts;
using Component.Contracts;

namespace DRALADEX.Core.DebugPages;

public static class Startup
{
    /// <summary>
    /// Adds Debug related services to the container.
    /// </summary>
    public static IServiceCollection AddDebugPages(this IServiceCollection serviceCollection)
    {
        // The three groups can be added in any order, since the container resolves dependencies
        // only when a service is requested after the collection is built.
        AddViewModels(serviceCollection);
        AddViews(serviceCollection);
        AddServices(serviceCollection);

        return serviceCollection;
    }

    /// <summary>
    /// Adds Debug related view-models to the container.
    /// </summary>
    private static void AddViewModels(IServiceCollection serviceCollection)
    {
        serviceCollection.AddTransient<LogViewModel>();
        serviceCollection.AddTransient<FakeHearingAidControlViewModel>();
        serviceCollection.AddTransient<FakeHearingAidsViewModel>();
        serviceCollection.AddTransient<FakeStreamingViewModel>();

        serviceCollection.AddTransient<FakeHearingAidControlViewModel>();
        // Consumers can create control view-models on demand; each call of the factory resolves a
        // new transient instance from the provider that built it.
        serviceCollection.AddTransient<Func<FakeHearingAidControlViewModel>>(provider =>
            () => provider.GetRequiredService<FakeHearingAidControlViewModel>());
    }

    /// <summary>
    /// Adds Debug related pages to the container.
    /// </summary>
    private static void AddViews(IServiceCollection serviceCollection)
    {
        serviceCollection.AddTransient<LogPage>();
        serviceCollection.AddTransient<FakeStreamingPage>();
        serviceCollection.AddTransient<FakeHearingAidsPage>();
    }

    /// <summary>
    /// Adds Debug related services to the container.
    /// </summary>
    private static void AddServices(IServiceCollection serviceCollection)
    {
        // The log and file helpers get a fresh instance per consumer, so none of them shares state
        // between pages.
        serviceCollection.AddTransient<ILogShareService, LogShareService>();
        serviceCollection.AddTransient<ILogExportService, LogExportService>();
        serviceCollection.AddTransient<IFileSystemHelper, FileSystemHelper>();
    }
        
    public static async Task RegisterDebugPages(this IViewRepository viewRepository)
    {
        // The awaits run one after the other, so the streaming page is registered only after the
        // hearing-aids registration completes.
        await viewRepository.Register<FakeHearingAidsPage>(DraladexViewPaths.FakeHearingAidsPage);
        await viewRepository.Register<FakeStreamingPage>(DraladexViewPaths.FakeStreamingPage);
    }
}
