// Stands in for the CloudPro SignalR relay (classic ASP.NET SignalR 2 protocol, server-sent events) and the professional's side of a remote fitting session.
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using Microsoft.AspNetCore.WebUtilities;

namespace Backend.Areas;

/// <summary>
/// The relay between the professional's fitting software and the app: the professional opens a
/// session (admin), which issues the channel token and hub the app's push carries; the app's
/// SignalR client connects with that token, registers, and gets what the professional sends; what
/// the app invokes on the hub is kept per session for the professional to read.
/// </summary>
public static class CloudProRelayEndpoints
{
    private const string ProtocolVersion = "2.1";
    private static readonly ConcurrentDictionary<string, RelaySession> Sessions = new();
    private static readonly ConcurrentDictionary<string, RelayConnection> Connections = new();
    private static readonly JsonSerializerOptions WireOptions = new();

    /// <summary>
    /// Maps the relay's SignalR transport under /signalr and the professional's session endpoints.
    /// </summary>
    public static void MapCloudProRelay(this WebApplication app)
    {
        app.MapPost("/admin/cloudpro/sessions", (HttpRequest request, SessionRequest body) =>
        {
            var session = new RelaySession(Guid.NewGuid().ToString("N"), body.ConnexxId, body.PatientId, body.ConnexxPatientId ?? body.PatientId,
                string.IsNullOrWhiteSpace(body.HubName) ? "CloudProHub" : body.HubName, Guid.NewGuid().ToString());
            Sessions[session.ChannelToken] = session;
            return Results.Ok(new
            {
                session.ConnexxId,
                session.PatientId,
                session.ConnexxPatientId,
                session.ChannelToken,
                RelayUrl = $"{request.Scheme}://{request.Host}",
                session.HubName,
                session.RequestId
            });
        });
        app.MapPost("/admin/cloudpro/sessions/{channelToken}/messages", (string channelToken, HubMessageRequest body) =>
        {
            if (!Sessions.TryGetValue(channelToken, out var session))
            {
                return Results.NotFound();
            }

            var delivered = 0;
            foreach (var connection in Connections.Values.Where(connection => connection.Session == session))
            {
                connection.Send(body.Method, body.Arguments is { } arguments
                    ? arguments.Select(argument => argument?.DeepClone()).ToArray()
                    : [JsonValue.Create(session.ConnexxId), body.Argument?.DeepClone()]);
                delivered++;
            }

            return delivered == 0 ? Results.Conflict("The app is not connected to the session") : Results.Ok(new { delivered });
        });
        app.MapGet("/admin/cloudpro/sessions/{channelToken}/messages", (string channelToken) =>
            Sessions.TryGetValue(channelToken, out var session) ? Results.Ok(session.Received.ToArray()) : Results.NotFound());

        app.MapGet("/signalr/negotiate", (HttpRequest request) =>
        {
            if (FindSession(request) is not { } session)
            {
                return Results.Unauthorized();
            }

            var connection = new RelayConnection(Guid.NewGuid().ToString(), session, HubNameOf(request));
            Connections[connection.ConnectionToken] = connection;
            return Results.Json(new
            {
                Url = "/signalr",
                connection.ConnectionToken,
                connection.ConnectionId,
                KeepAliveTimeout = (double?)null,
                DisconnectTimeout = 30.0,
                ConnectionTimeout = 110.0,
                TryWebSockets = false,
                ProtocolVersion,
                TransportConnectTimeout = 5.0,
                LongPollDelay = 0.0
            }, WireOptions);
        });
        app.MapGet("/signalr/connect", ConnectAsync);
        app.MapGet("/signalr/reconnect", ConnectAsync);
        app.MapGet("/signalr/start", (HttpRequest request) =>
            FindConnection(request) is null ? Results.Unauthorized() : Results.Json(new { Response = "started" }, WireOptions));
        app.MapGet("/signalr/ping", () => Results.Json(new { Response = "pong" }, WireOptions));
        app.MapPost("/signalr/send", async (HttpRequest request) =>
        {
            if (FindConnection(request) is not { } connection)
            {
                return Results.Unauthorized();
            }

            using var reader = new StreamReader(request.Body);
            var form = QueryHelpers.ParseQuery(await reader.ReadToEndAsync());
            var invocation = JsonNode.Parse(form["data"].ToString())!.AsObject();
            var method = invocation["M"]!.GetValue<string>();
            var arguments = invocation["A"]?.AsArray() ?? new JsonArray();
            connection.Session.Received.Enqueue(new ReceivedInvocation(method, arguments.DeepClone().AsArray()));
            if (method == "RegisterClientWithNotification")
            {
                connection.Send("AckRegister", JsonValue.Create($"Registered {arguments.LastOrDefault()}"));
            }

            return Results.Json(new { I = invocation["I"]?.ToString() }, WireOptions);
        });
        app.MapPost("/signalr/abort", (HttpRequest request) =>
        {
            if (request.Query["connectionToken"].ToString() is { } token && Connections.TryRemove(token, out var connection))
            {
                connection.Close();
            }

            return Results.Ok();
        });
    }

    private static async Task ConnectAsync(HttpContext context)
    {
        if (FindConnection(context.Request) is not { } connection)
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return;
        }

        context.Response.ContentType = "text/event-stream";
        context.Response.Headers.CacheControl = "no-cache";
        await context.Response.WriteAsync("data: initialized\n\n");
        await context.Response.WriteAsync("data: {\"C\":\"d-0\",\"S\":1,\"M\":[]}\n\n");
        await context.Response.Body.FlushAsync();
        try
        {
            await foreach (var message in connection.Outgoing.ReadAllAsync(context.RequestAborted))
            {
                await context.Response.WriteAsync($"data: {message}\n\n");
                await context.Response.Body.FlushAsync();
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    private static RelaySession FindSession(HttpRequest request)
    {
        var authorization = request.Headers.Authorization.ToString();
        return authorization.StartsWith("Bearer ", StringComparison.Ordinal) && Sessions.TryGetValue(authorization["Bearer ".Length..], out var session)
            ? session
            : null;
    }

    private static RelayConnection FindConnection(HttpRequest request) =>
        Connections.TryGetValue(request.Query["connectionToken"].ToString(), out var connection) && connection.Session == FindSession(request)
            ? connection
            : null;

    private static string HubNameOf(HttpRequest request)
    {
        var hubs = JsonNode.Parse(request.Query["connectionData"].ToString() is { Length: > 0 } data ? data : "[]")!.AsArray();
        return hubs.Select(hub => hub?["Name"]?.GetValue<string>() ?? hub?["name"]?.GetValue<string>()).FirstOrDefault();
    }

    /// <summary>
    /// What the professional asks to open a session for.
    /// </summary>
    public sealed record SessionRequest(string ConnexxId, string PatientId, string ConnexxPatientId, string HubName);

    /// <summary>
    /// A hub method the professional calls on the app, with its message; the app gets it with the
    /// professional's Connexx id as the sender. A hub whose calls carry no sender (the trigger hub's
    /// fitting request) gets the arguments given instead.
    /// </summary>
    public sealed record HubMessageRequest(string Method, JsonNode Argument, JsonArray Arguments = null);

    /// <summary>
    /// A hub method the app invoked, with its arguments.
    /// </summary>
    public sealed record ReceivedInvocation(string Method, JsonArray Arguments);

    private sealed record RelaySession(string ChannelToken, string ConnexxId, string PatientId, string ConnexxPatientId, string HubName, string RequestId)
    {
        public ConcurrentQueue<ReceivedInvocation> Received { get; } = new();
    }

    private sealed class RelayConnection(string connectionToken, RelaySession session, string hubName)
    {
        private readonly Channel<string> _outgoing = Channel.CreateUnbounded<string>();
        private int _messageId;

        public string ConnectionToken { get; } = connectionToken;

        public string ConnectionId { get; } = Guid.NewGuid().ToString();

        public RelaySession Session { get; } = session;

        public ChannelReader<string> Outgoing => _outgoing.Reader;

        public void Send(string method, params JsonNode[] arguments)
        {
            var message = new JsonObject
            {
                ["C"] = $"d-{Interlocked.Increment(ref _messageId)}",
                ["M"] = new JsonArray(new JsonObject { ["H"] = hubName ?? Session.HubName, ["M"] = method, ["A"] = new JsonArray(arguments) })
            };
            _outgoing.Writer.TryWrite(message.ToJsonString(WireOptions));
        }

        public void Close() => _outgoing.Writer.TryComplete();
    }
}
