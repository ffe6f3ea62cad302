// Stand-in for the product's backend servers: the professional's side (the portal), which sends to the wearer's app.
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// What the hearing-care professional does in the portal, as calls without a token under
/// <c>/admin</c>: read the store, write a chat message to a patient, send equaliser settings (a
/// remote-tuning chat message), send a new fitting, delete the fitting sent.
/// </summary>
public static class AdminEndpoints
{
    /// <summary>
    /// Maps the professional's calls.
    /// </summary>
    public static void MapAdmin(this WebApplication app)
    {
        var admin = app.MapGroup("/admin");

        admin.MapGet("/store", (BackendStore store) => Results.Json(store.Read(data => data)));

        admin.MapPost("/patients/{patientUuid}/chat/messages", (string patientUuid, JsonObject message, BackendStore store) =>
        {
            var stored = store.WritePatient(patientUuid, patient =>
            {
                var chatMessage = new JsonObject
                {
                    ["Id"] = Guid.NewGuid().ToString(),
                    ["Message"] = message["Message"]?.DeepClone(),
                    ["CreateDate"] = DateTime.UtcNow,
                    ["MessageType"] = message["MessageType"]?.DeepClone() ?? "Text",
                    ["MessageOrigin"] = "PORTAL",
                    ["ReadOnDate"] = null,
                    ["Payload"] = message["Payload"]?.DeepClone()
                };
                BackendStore.ArrayOf(patient, "ChatMessages").Add(chatMessage);
                return chatMessage;
            });
            return stored == null ? Results.NotFound() : Results.Json(stored);
        });

        admin.MapPost("/patients/{patientUuid}/equalizer-settings", (string patientUuid, JsonObject settings, BackendStore store) =>
        {
            var message = store.WritePatient(patientUuid, patient =>
            {
                var settingsUuid = Guid.NewGuid().ToString();
                BackendStore.ObjectOf(patient, "EqualizerSettings")[settingsUuid] = new JsonObject { ["Settings"] = settings.DeepClone() };
                var chatMessage = new JsonObject
                {
                    ["Id"] = Guid.NewGuid().ToString(),
                    ["Message"] = settings["Message"]?.DeepClone(),
                    ["CreateDate"] = DateTime.UtcNow,
                    ["MessageType"] = "RemoteTuning",
                    ["MessageOrigin"] = "PORTAL",
                    ["ReadOnDate"] = null,
                    ["Payload"] = new JsonObject { ["ProgramSlot"] = settings["ProgramSlot"]?.DeepClone(), ["Setting_uuid"] = settingsUuid }
                };
                BackendStore.ArrayOf(patient, "ChatMessages").Add(chatMessage);
                return chatMessage;
            });
            return message == null ? Results.NotFound() : Results.Json(message);
        });

        admin.MapPut("/patients/{patientUuid}/fitting", (string patientUuid, JsonObject fittingFile, BackendStore store) =>
        {
            var metaData = store.WritePatient(patientUuid, patient =>
            {
                var fitting = new JsonObject
                {
                    ["MetaData"] = new JsonObject
                    {
                        ["PatientUuid"] = patientUuid,
                        ["BlobName"] = $"{patientUuid}/{Guid.NewGuid()}.json",
                        ["FittingApplied"] = false,
                        ["FittingDeleted"] = false,
                        ["FittingAppliedOn"] = DateTime.MinValue
                    },
                    ["File"] = fittingFile.DeepClone()
                };
                patient["Fitting"] = fitting;
                return fitting["MetaData"];
            });
            return metaData == null ? Results.NotFound() : Results.Json(metaData);
        });

        admin.MapDelete("/patients/{patientUuid}/fitting", (string patientUuid, BackendStore store) =>
        {
            var metaData = store.WritePatient(patientUuid, patient =>
            {
                if (patient["Fitting"]?["MetaData"] is not JsonObject fittingMetaData)
                {
                    return null;
                }

                fittingMetaData["FittingDeleted"] = true;
                return fittingMetaData;
            });
            return metaData == null ? Results.NotFound() : Results.Json(metaData);
        });
    }
}
