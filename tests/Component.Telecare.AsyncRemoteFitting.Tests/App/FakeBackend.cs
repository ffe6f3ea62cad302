using System.Net;

namespace Component.Telecare.AsyncRemoteFitting.Tests.App;

/// <summary>
/// The backend inside the test: answers "METHOD path" with the status and body set for it (404
/// otherwise) and records every call.
/// </summary>
internal sealed class FakeBackend : HttpMessageHandler
{
    public Dictionary<string, (HttpStatusCode Status, string Body)> Answers { get; } = new();

    public List<HttpRequestMessage> Calls { get; } = new();

    /// <summary>
    /// The body sent with each call, null for none.
    /// </summary>
    public List<string> Bodies { get; } = new();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        Calls.Add(request);
        Bodies.Add(request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken));
        var (status, body) = Answers.TryGetValue($"{request.Method} {request.RequestUri.AbsolutePath}", out var answer) ? answer : (HttpStatusCode.NotFound, "");
        return new HttpResponseMessage(status) { Content = new StringContent(body) };
    }
}
