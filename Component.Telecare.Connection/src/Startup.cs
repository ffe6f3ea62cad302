using Component.Telecare.Connection.Services;
using Component.Telecare.Connection.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Telecare.Connection;

/// <summary>
/// Registers the connection flow's services and view models.
/// </summary>
public static class Startup
{
    public static void ConfigureServices(IServiceCollection services)
    {
        services.AddSingleton<IBackendUrlService, BackendUrlService>();
        services.AddSingleton<IPracticeInfoRemoteDataManager, PracticeInfoRemoteDataManager>();
        services.AddSingleton<IPracticeInfoService, PracticeInfoService>();
        services.AddSingleton<IPermissionService, PermissionService>();
        services.AddSingleton<IPreparationService, PreparationService>();
        services.AddSingleton<IErrorCodeService, ErrorCodeService>();
        services.AddSingleton<IDataStoreService, DataStoreService>();
        services.AddSingleton<IConnectionStepsService, ConnectionStepsService>();
        services.AddSingleton<IEntryPointService, EntryPointService>();
        services.AddSingleton<IConnectionOptionsDecisionService, ConnectionOptionsDecisionService>();
        services.AddSingleton<ISpecificServiceFactory, SpecificServiceFactory>();

        services.AddTransient<TelecareSetupViewModel>();
        services.AddTransient<PracticeInfoViewModel>();
        services.AddTransient<CodeEntryViewModel>();
        services.AddTransient<EnvironmentSelectionViewModel>();
    }

    /// <summary>
    /// Nothing to do once the container is built.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
    }
}
