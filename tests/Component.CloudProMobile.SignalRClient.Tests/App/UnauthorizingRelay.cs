using System.Net;
using System.Net.Sockets;

namespace Component.CloudProMobile.SignalRClient.Tests.App;

/// <summary>
/// A relay on this machine's loopback that refuses every request as unauthorized, as the relay
/// does for an invalid or expired token.
/// </summary>
internal sealed class UnauthorizingRelay : IDisposable
{
    private readonly HttpListener _listener = new();
    private int _requests;

    public UnauthorizingRelay()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        Url = $"http://localhost:{port}/signalr";
        _listener.Prefixes.Add($"http://localhost:{port}/");
        _listener.Start();
        _ = AnswerAsync();
    }

    public string Url { get; }

    public int Requests => _requests;

    public void Dispose() => _listener.Close();

    private async Task AnswerAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }

            Interlocked.Increment(ref _requests);
            context.Response.StatusCode = (int)HttpStatusCode.Unauthorized;
            context.Response.Close();
        }
    }
}
