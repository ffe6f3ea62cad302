// Stand-in for the product's backend servers: the Telecare chat and remote equaliser server, and the professional's information.
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The patient's chat with the professional (pages newest first, messages the app sends, read marks),
/// the equaliser settings the professional sent and their apply reports, and the professional's
/// information. Every call carries the token issued at connect.
/// </summary>
public static class TelecareChatEndpoints
{
    /// <summary>
    /// Maps the chat, equaliser and professional calls.
    /// </summary>
    public static void MapTelecareChat(this WebApplication app)
    {
        var api = app.MapGroup("/api/app").RequireToken();

        api.MapGet("/hcp-information", (BackendStore store) => Results.Json(store.Read(data => data["HcpInformation"])));

        api.MapGet("/chat/messages", (int pageNumber, int pageSize, HttpContext context, BackendStore store) =>
            Results.Json(store.Read(data =>
            {
                var messages = PatientOf(data, context)?["ChatMessages"]?.AsArray() ?? new JsonArray();
                return new JsonArray(messages.OrderByDescending(message => (DateTime)message["CreateDate"])
                    .Skip(pageNumber * pageSize).Take(pageSize).Select(message => message.DeepClone()).ToArray());
            })));

        api.MapPost("/chat/messages", (JsonObject chatResponse, HttpContext context, BackendStore store) =>
            Results.Json(store.Write(data =>
            {
                BackendStore.ArrayOf(PatientOf(data, context), "ChatMessages").Add(new JsonObject
                {
                    ["Id"] = Guid.NewGuid().ToString(),
                    ["Message"] = chatResponse["Message"]?.DeepClone(),
                    ["CreateDate"] = chatResponse["CreatedDate"]?.DeepClone() ?? DateTime.UtcNow,
                    ["MessageType"] = chatResponse["MessageType"]?.DeepClone(),
                    ["MessageOrigin"] = "APP",
                    ["ReadOnDate"] = null,
                    ["Payload"] = null
                });
                return chatResponse;
            })));

        api.MapPut("/chat/messages/read", (string[] ids, HttpContext context, BackendStore store) =>
        {
            store.Write(data =>
            {
                foreach (var message in BackendStore.ArrayOf(PatientOf(data, context), "ChatMessages").OfType<JsonObject>().Where(message => ids.Contains((string)message["Id"])))
                {
                    message["ReadOnDate"] ??= DateTime.UtcNow;
                }

                return null;
            });
            return Results.Ok();
        });

        api.MapGet("/equalizer-settings/{settingsUuid}", (string settingsUuid, HttpContext context, BackendStore store) =>
        {
            var settings = store.Read(data => PatientOf(data, context)?["EqualizerSettings"]?[settingsUuid]?["Settings"]);
            return settings == null ? Results.NotFound() : Results.Json(settings);
        });

        api.MapPost("/equalizer-settings/{settingsUuid}/apply", (string settingsUuid, JsonObject remoteTuningMessage, HttpContext context, BackendStore store) =>
        {
            var applied = store.Write(data =>
            {
                if (PatientOf(data, context)?["EqualizerSettings"]?[settingsUuid] is not JsonObject settings)
                {
                    return null;
                }

                settings["AppliedOn"] = DateTime.UtcNow;
                settings["ApplyMessage"] = remoteTuningMessage["Message"]?.DeepClone();
                return settings;
            });
            return applied == null ? Results.NotFound() : Results.Ok();
        });
    }

    /// <summary>
    /// The patient of the call's token.
    /// </summary>
    public static JsonObject PatientOf(JsonObject data, HttpContext context) =>
        BackendStore.PatientOf(data, (string)context.Claims()["patientUuId"]);
}
