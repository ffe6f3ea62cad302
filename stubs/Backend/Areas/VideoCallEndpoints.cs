// Stand-in for the video-call backend: LiveSwitch configuration and register tokens, and the professional's incoming call.
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The professional starts a call (admin), which is kept under <c>VideoCalls</c> and gives the VoIP
/// push payload the app receives; the app, signed in with an issued token, reads the LiveSwitch
/// configuration (<c>VideoCall</c> in the store) and asks for a register token for the call's
/// channel. Register tokens are issued only for a call the professional started, and each token
/// request is kept with its call.
/// </summary>
public static class VideoCallEndpoints
{
    /// <summary>
    /// Maps the app's video-call endpoints and the professional's call endpoint.
    /// </summary>
    public static void MapVideoCall(this WebApplication app)
    {
        app.MapPost("/admin/videocall/calls", (IncomingCallRequest body, BackendStore store) =>
        {
            var call = store.Write(data =>
            {
                var started = new JsonObject
                {
                    ["SessionId"] = Guid.NewGuid().ToString("N"),
                    ["RequestId"] = Guid.NewGuid().ToString(),
                    ["CallType"] = body.CallType,
                    ["CallerName"] = body.CallerName ?? (string)data["VideoCall"]?["CallerName"],
                    ["TokenRequests"] = new JsonArray()
                };
                BackendStore.ArrayOf(data, "VideoCalls").Add(started);
                return started;
            });
            return Results.Json(new JsonObject
            {
                ["requestId"] = call["RequestId"]?.DeepClone(),
                ["sessionId"] = call["SessionId"]?.DeepClone(),
                ["origin"] = 2,
                ["correlationContext"] = $"call={call["SessionId"]}",
                ["callType"] = call["CallType"]?.DeepClone(),
                ["callerName"] = call["CallerName"]?.DeepClone()
            });
        });

        var videoCall = app.MapGroup("/api/videocall/liveswitch").RequireToken();
        videoCall.MapGet("/configuration", (BackendStore store) =>
        {
            var liveSwitch = store.Read(data => data["VideoCall"]?["LiveSwitch"]);
            return Results.Json(new JsonObject { ["applicationId"] = liveSwitch?["ApplicationId"]?.DeepClone(), ["gatewayUrl"] = liveSwitch?["GatewayUrl"]?.DeepClone() });
        });
        videoCall.MapPost("/token", (LiveSwitchTokenRequest body, BackendStore store) =>
        {
            var registerToken = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            var issued = store.Write(data =>
            {
                var call = BackendStore.ArrayOf(data, "VideoCalls").OfType<JsonObject>().FirstOrDefault(call => (string)call["SessionId"] == body?.ChannelId);
                if (call == null)
                {
                    return null;
                }

                BackendStore.ArrayOf(call, "TokenRequests").Add(new JsonObject
                {
                    ["ClientId"] = body.ClientId,
                    ["DeviceId"] = body.DeviceId,
                    ["UserId"] = body.UserId,
                    ["RegisterToken"] = registerToken
                });
                return registerToken;
            });
            return issued == null ? Results.NotFound("No call on this channel") : Results.Json(new JsonObject { ["registerToken"] = registerToken });
        });
    }

    /// <summary>
    /// The professional's call: its kind (0 audio, 1 video) and the caller's name shown to the wearer.
    /// </summary>
    public sealed record IncomingCallRequest(int CallType, string CallerName);

    /// <summary>
    /// The app's request for a LiveSwitch register token.
    /// </summary>
    public sealed record LiveSwitchTokenRequest(string ClientId, string ChannelId, string DeviceId, string UserId);
}
