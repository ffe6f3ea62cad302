using System.Net;

namespace Telecare.Tests;

/// <summary>
/// Stands in for the Telecare backends: answers each call with the reply set for its path and
/// keeps what was sent.
/// </summary>
public class RecordingHandler : HttpMessageHandler
{
    public Dictionary<string, (HttpStatusCode Status, string Body)> Replies { get; } = new();

    public List<(HttpMethod Method, Uri Uri, string Body, string Authorization)> Requests { get; } = new();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request.Method, request.RequestUri, body, request.Headers.Authorization?.ToString()));
        (HttpStatusCode Status, string Body) reply = Replies.GetValueOrDefault(request.RequestUri!.AbsolutePath, (HttpStatusCode.NotFound, ""));
        return new HttpResponseMessage(reply.Status) { Content = new StringContent(reply.Body) };
    }
}
