using System.Net;
using System.Text.Json;

namespace Component.HaDataProvider.Tests.App;

/// <summary>
/// Local stand-in of the rt-app backend behind the app's named HTTP clients: records each request
/// and answers with Status.
/// </summary>
internal sealed class Backend : HttpMessageHandler, IHttpClientFactory
{
    public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;

    public List<(Uri Uri, string Authorization, JsonElement Body)> Requests { get; } = new();

    public HttpClient CreateClient(string name) => new(this, disposeHandler: false);

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = JsonDocument.Parse(await request.Content!.ReadAsStringAsync(cancellationToken)).RootElement;
        lock (Requests)
        {
            Requests.Add((request.RequestUri, request.Headers.Authorization?.ToString(), body));
        }

        return new HttpResponseMessage(Status) { Content = new StringContent(Status.ToString()) };
    }
}
