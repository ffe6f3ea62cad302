// Stand-in for the data-collection backends: the regulatory (complaint-handling) data intake and the telemetry intake.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// Keeps every regulatory delivery (under <c>RegulatoryDeliveries</c>, with the headers that say
/// which app sent it) and every telemetry batch (under <c>TelemetryBatches</c>) the app posts. The
/// telemetry intake asks for the store's functions key when the store has one.
/// </summary>
public static class DataCollectionEndpoints
{
    /// <summary>
    /// Maps the intakes.
    /// </summary>
    public static void MapDataCollection(this WebApplication app)
    {
        app.MapPost("/api/app/regulatory-data", async (HttpRequest request, BackendStore store) =>
        {
            if (await ReadJsonAsync(request) is not JsonObject body || body["metadata"] == null || body["maindata"] is not JsonArray)
            {
                return Results.BadRequest("A delivery has metadata and maindata");
            }

            store.Write(data =>
            {
                BackendStore.ArrayOf(data, "RegulatoryDeliveries").Add(new JsonObject
                {
                    ["ClientName"] = request.Headers["client-name"].ToString(),
                    ["ClientVersion"] = request.Headers["client-version"].ToString(),
                    ["Body"] = body
                });
                return null;
            });
            return Results.Ok();
        });

        app.MapPost("/api/data-collection/telemetry", async (HttpRequest request, BackendStore store) =>
        {
            var expectedKey = (string)store.Read(data => BackendStore.ObjectOf(data, "DataCollection")["FunctionsKey"]);
            if (!string.IsNullOrEmpty(expectedKey) && request.Headers["x-functions-key"] != expectedKey)
            {
                return Results.Unauthorized();
            }

            if (await ReadJsonAsync(request) is not JsonObject body || body["Payload"] is not JsonArray)
            {
                return Results.BadRequest("A telemetry batch has a Payload");
            }

            store.Write(data =>
            {
                BackendStore.ArrayOf(data, "TelemetryBatches").Add(body);
                return null;
            });
            return Results.Created("/admin/store", null);
        });
    }

    private static async Task<JsonNode> ReadJsonAsync(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        try
        {
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
