// Stands in for the app's backends: one local server with the endpoints the app's clients call.
using Backend.Areas;

namespace Backend;

/// <summary>
/// Starts the stand-in on the address of its setting (BACKEND_URL, default http://127.0.0.1:5080).
/// </summary>
public static class BackendServer
{
    /// <summary>
    /// Runs the server until it is stopped.
    /// </summary>
    public static Task Main() => Start(System.Environment.GetEnvironmentVariable("BACKEND_URL") ?? "http://127.0.0.1:5080").WaitForShutdownAsync();

    /// <summary>
    /// Starts the server on the address (port 0 takes a free one) and returns it running.
    /// </summary>
    public static WebApplication Start(string url)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls(url);
        var app = builder.Build();
        app.MapConsent();
        app.MapDataCollection();
        app.MapHaDataProvider();
        app.MapVideoCall();
        app.MapCloudProRelay();
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }
}
