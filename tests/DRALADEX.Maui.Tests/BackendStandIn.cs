using System.Runtime.CompilerServices;
using DRALADEX.Host;
using Microsoft.AspNetCore.Builder;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The backend stand-in, started in-process once before the started app, which reads its address from
/// <see cref="HostPlatform.BackendSetting"/> at start; a run that names a running stand-in there keeps it.
/// </summary>
public static class BackendStandIn
{
    /// <summary>
    /// The stand-in's address, as the app is pointed at it.
    /// </summary>
    public static Uri Address { get; private set; }

    [ModuleInitializer]
    internal static void Start()
    {
        var named = System.Environment.GetEnvironmentVariable(HostPlatform.BackendSetting);
        if (string.IsNullOrEmpty(named))
        {
            var server = Backend.BackendServer.Build(["--urls", "http://127.0.0.1:0"]);
            server.StartAsync().GetAwaiter().GetResult();
            named = server.Urls.First();
            System.Environment.SetEnvironmentVariable(HostPlatform.BackendSetting, named);
        }

        Address = new Uri(named);
    }
}
