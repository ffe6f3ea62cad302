namespace Component.Telecare.Core.MAUI;

/// <summary>
/// Holds the app's service provider for the shared Telecare markup; every Telecare module's
/// Configure hands it over.
/// </summary>
public static class Startup
{
    /// <summary>
    /// The app's service provider; null until Configure runs.
    /// </summary>
    public static IServiceProvider ServiceProvider { get; private set; }

    /// <summary>
    /// Keeps the built provider for the translations.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
    }
}
