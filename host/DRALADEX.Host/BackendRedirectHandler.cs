namespace DRALADEX.Host;

/// <summary>
/// Sends the app's requests to the backend stand-in: the scheme, host and port of each request are
/// replaced by the stand-in's, path and query stay; the product's host name goes along in
/// <c>X-Forwarded-Host</c>.
/// </summary>
public sealed class BackendRedirectHandler : DelegatingHandler
{
    private readonly Uri _backend;

    /// <summary>
    /// A handler that sends to the stand-in at the address.
    /// </summary>
    public BackendRedirectHandler(Uri backend) : base(new HttpClientHandler())
    {
        _backend = backend;
    }

    /// <inheritdoc />
    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var uri = request.RequestUri;
        if (uri is { IsAbsoluteUri: true } && uri.Authority != _backend.Authority)
        {
            request.Headers.TryAddWithoutValidation("X-Forwarded-Host", uri.Authority);
            request.RequestUri = new UriBuilder(uri) { Scheme = _backend.Scheme, Host = _backend.Host, Port = _backend.Port }.Uri;
        }

        return base.SendAsync(request, cancellationToken);
    }
}
