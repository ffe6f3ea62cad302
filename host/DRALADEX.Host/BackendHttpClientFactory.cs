namespace DRALADEX.Host;

/// <summary>
/// The app's <see cref="IHttpClientFactory"/> on the host: every client it creates sends through
/// the one handler (the redirect to the backend stand-in).
/// </summary>
public sealed class BackendHttpClientFactory : IHttpClientFactory
{
    private readonly HttpMessageHandler _handler;

    /// <summary>
    /// A factory of clients that send through the handler.
    /// </summary>
    public BackendHttpClientFactory(HttpMessageHandler handler)
    {
        _handler = handler;
    }

    /// <inheritdoc />
    public HttpClient CreateClient(string name) => new(_handler, false);
}
