// Stands in for the video-call backend: LiveSwitch configuration and register tokens, and the professional's incoming call.
using System.Collections.Concurrent;

namespace Backend.Areas;

/// <summary>
/// The professional starts a call (admin), which gives the VoIP push payload the app receives;
/// the app, signed in to Telecare, reads the LiveSwitch configuration and asks for a register
/// token for the call's channel. Tokens are issued only for a call the professional started, and
/// each token request is kept with its call.
/// </summary>
public static class VideoCallEndpoints
{
    private static readonly ConcurrentDictionary<string, VideoCallSession> Calls = new();

    /// <summary>
    /// Maps the app's video-call endpoints and the professional's call endpoints.
    /// </summary>
    public static WebApplication MapVideoCall(this WebApplication app)
    {
        app.MapPost("/admin/videocall/calls", (IncomingCallRequest body) =>
        {
            var call = new VideoCallSession(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString(), body.CallType, body.CallerName ?? Seed.Section("videoCall")?["callerName"]?.GetValue<string>());
            Calls[call.SessionId] = call;
            return Results.Ok(new
            {
                call.RequestId,
                call.SessionId,
                Origin = 2,
                CorrelationContext = $"call={call.SessionId}",
                call.CallType,
                call.CallerName
            });
        });
        app.MapGet("/admin/videocall/calls/{sessionId}", (string sessionId) =>
            Calls.TryGetValue(sessionId, out var call) ? Results.Ok(new { call.SessionId, TokenRequests = call.TokenRequests.ToArray() }) : Results.NotFound());

        app.MapGet("/api/videocall/liveswitch/configuration", (HttpRequest request) =>
        {
            if (!Tokens.IsValid(request))
            {
                return Results.Unauthorized();
            }

            var liveSwitch = Seed.Section("videoCall")?["liveSwitch"];
            return Results.Ok(new { applicationId = liveSwitch?["applicationId"]?.GetValue<string>(), gatewayUrl = liveSwitch?["gatewayUrl"]?.GetValue<string>() });
        });
        app.MapPost("/api/videocall/liveswitch/token", (HttpRequest request, LiveSwitchTokenRequest body) =>
        {
            if (!Tokens.IsValid(request))
            {
                return Results.Unauthorized();
            }

            if (body?.ChannelId is null || !Calls.TryGetValue(body.ChannelId, out var call))
            {
                return Results.NotFound("No call on this channel");
            }

            var registerToken = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            call.TokenRequests.Enqueue(new IssuedRegisterToken(body.ClientId, body.DeviceId, body.UserId, registerToken));
            return Results.Ok(new { registerToken });
        });
        return app;
    }

    /// <summary>
    /// The professional's call: its kind (0 audio, 1 video) and the caller's name shown to the wearer.
    /// </summary>
    public sealed record IncomingCallRequest(int CallType, string CallerName);

    /// <summary>
    /// The app's request for a LiveSwitch register token.
    /// </summary>
    public sealed record LiveSwitchTokenRequest(string ClientId, string ChannelId, string DeviceId, string UserId);

    /// <summary>
    /// A register token given for a call, with whom it was given to.
    /// </summary>
    public sealed record IssuedRegisterToken(string ClientId, string DeviceId, string UserId, string RegisterToken);

    private sealed record VideoCallSession(string SessionId, string RequestId, int CallType, string CallerName)
    {
        public ConcurrentQueue<IssuedRegisterToken> TokenRequests { get; } = new();
    }
}
