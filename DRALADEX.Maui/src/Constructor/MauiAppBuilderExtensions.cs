using Microsoft.Maui.Hosting;

namespace DRALADEX.Maui.Constructor;

/// <summary>
/// Steps the app adds to the MAUI builder.
/// </summary>
public static class MauiAppBuilderExtensions
{
    /// <summary>
    /// Runs the step once the MAUI app is built, before the app starts.
    /// </summary>
    public static MauiAppBuilder ConfigureBeforeStarted(this MauiAppBuilder builder, Func<IServiceProvider, Task> beforeStarted)
    {
        builder.Services.AddTransient<IMauiInitializeService>(_ => new BeforeStartedService(beforeStarted));
        return builder;
    }

    private sealed class BeforeStartedService(Func<IServiceProvider, Task> beforeStarted) : IMauiInitializeService
    {
        public void Initialize(IServiceProvider services) => beforeStarted(services).GetAwaiter().GetResult();
    }
}
