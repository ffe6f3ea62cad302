using System.Collections.Concurrent;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// A local Sentry server: keeps the envelopes that arrive. Started when the tests load, before the app
/// starts, and named as the deployment's Sentry project through SENTRY_DSN.
/// </summary>
public static class SentryListener
{
    private static readonly ConcurrentQueue<string> _envelopes = new();

    /// <summary>
    /// The envelopes received, oldest first.
    /// </summary>
    public static IReadOnlyList<string> Envelopes => _envelopes.ToList();

    [ModuleInitializer]
    internal static void Start()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Environment.SetEnvironmentVariable("SENTRY_DSN", $"http://publickey@127.0.0.1:{port}/1");
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                var body = context.Request.Headers["Content-Encoding"] == "gzip"
                    ? new GZipStream(context.Request.InputStream, CompressionMode.Decompress)
                    : context.Request.InputStream;
                using (var reader = new StreamReader(body))
                {
                    _envelopes.Enqueue(await reader.ReadToEndAsync());
                }

                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        });
    }
}
