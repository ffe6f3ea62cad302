// Stand-in for the product's backend servers: builds the server, its store and its areas' endpoints.
using System.Reflection;

namespace Backend;

/// <summary>
/// Builds the stand-in server: its address from the setting <c>--urls</c> or <c>BACKEND_URLS</c>
/// (appsettings, environment or command line), its store from the seed file, and the endpoints of every
/// area (each static <c>MapXxx(this WebApplication)</c> method of the classes in <c>Backend.Areas</c>).
/// </summary>
public static class BackendServer
{
    /// <summary>
    /// The address the server listens on when no setting names one.
    /// </summary>
    public const string DefaultUrls = "http://127.0.0.1:5080";

    /// <summary>
    /// Builds the server from the arguments; a test starts it in-process with
    /// <c>--urls http://127.0.0.1:0</c> and reads the port from <c>Urls</c> once it has started.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.WebHost.UseUrls(builder.Configuration["urls"] ?? builder.Configuration["BACKEND_URLS"] ?? DefaultUrls);
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        var seedPath = builder.Configuration["BACKEND_SEED"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
        builder.Services.AddSingleton(BackendStore.Load(seedPath));

        var app = builder.Build();
        var maps = typeof(BackendServer).Assembly.GetTypes()
            .Where(type => type.Namespace == "Backend.Areas" && type.IsAbstract && type.IsSealed)
            .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            .Where(method => method.Name.StartsWith("Map") && method.GetParameters().Select(parameter => parameter.ParameterType).SequenceEqual([typeof(WebApplication)]));
        foreach (var map in maps.OrderBy(method => method.Name))
        {
            map.Invoke(null, [app]);
        }

        return app;
    }
}
