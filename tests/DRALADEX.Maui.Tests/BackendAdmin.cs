using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The professional's side of the backend stand-in, reached over its admin endpoints.
/// </summary>
public static class BackendAdmin
{
    private static readonly Lazy<HttpClient> Server = new(() =>
    {
        var backend = Backend.BackendServer.Start("http://127.0.0.1:0");
        return new HttpClient { BaseAddress = new Uri(backend.Urls.First()) };
    });

    /// <summary>
    /// A client of the running stand-in.
    /// </summary>
    public static HttpClient Client => Server.Value;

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
    /// Waits until the admin read holds an element that matches, and returns it.
    /// </summary>
    public static async Task<JsonNode> WaitForAsync(string path, Func<JsonNode, bool> match)
    {
        JsonNode found = null;
        await StartedApp.WaitAsync(async () => (found = (await Client.GetFromJsonAsync<JsonArray>(path)).FirstOrDefault(node => node != null && match(node))) != null);
        return found;
    }
}
