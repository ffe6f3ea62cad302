using System.Net.Http.Json;
using System.Text.Json.Nodes;
using DRALADEX.Host;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The backend stand-in, started once in-process before the app, which the app's host points at;
/// the professional's side reaches it over its admin endpoints.
/// </summary>
public static class BackendAdmin
{
    private static readonly Lazy<HttpClient> Server = new(() =>
    {
        var backend = Backend.BackendServer.Build(["--urls", "http://127.0.0.1:0"]);
        backend.StartAsync().GetAwaiter().GetResult();
        var address = backend.Urls.First();
        System.Environment.SetEnvironmentVariable(HostPlatform.BackendSetting, address);
        return new HttpClient { BaseAddress = new Uri(address) };
    });

    /// <summary>
    /// A client of the running stand-in.
    /// </summary>
    public static HttpClient Client => Server.Value;

    /// <summary>
    /// Starts the stand-in, when it is not running yet, and points the app's host at it.
    /// </summary>
    public static void Start() => _ = Server.Value;

    /// <summary>
    /// Posts the body and reads the answer as JSON.
    /// </summary>
    public static async Task<T> PostAsync<T>(string path, object body)
    {
        var response = await Client.PostAsJsonAsync(path, body);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<T>();
    }

    /// <summary>
    /// Waits until what the function finds in the admin read is there, and returns it.
    /// </summary>
    public static async Task<JsonNode> WaitForAsync(string path, Func<JsonNode, JsonNode> find)
    {
        JsonNode found = null;
        await StartedApp.WaitAsync(async () => (found = find(await Client.GetFromJsonAsync<JsonNode>(path))) != null);
        return found;
    }

    /// <summary>
    /// Waits until what the function finds in the server's store is there, and returns it.
    /// </summary>
    public static Task<JsonNode> WaitForStoredAsync(Func<JsonObject, JsonNode> find) =>
        WaitForAsync("/admin/store", store => find(store.AsObject()));
}
