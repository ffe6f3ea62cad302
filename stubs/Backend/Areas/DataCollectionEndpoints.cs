// Stands in for the data-collection backends: the regulatory (complaint-handling) data intake and the telemetry intake.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// Keeps every regulatory delivery and every telemetry batch the app posts, with the headers
/// that say who sent it, and gives them back on the admin side.
/// </summary>
public static class DataCollectionEndpoints
{
    private static readonly ConcurrentQueue<JsonObject> RegulatoryDeliveries = new();
    private static readonly ConcurrentQueue<JsonObject> TelemetryBatches = new();

    /// <summary>
    /// Maps the intakes and their admin reads.
    /// </summary>
    public static WebApplication MapDataCollection(this WebApplication app)
    {
        app.MapPost("/api/app/regulatory-data", async (HttpRequest request) =>
        {
            if (await ReadJsonAsync(request) is not JsonObject body || body["metadata"] is null || body["maindata"] is not JsonArray)
            {
                return Results.BadRequest("A delivery has metadata and maindata");
            }

            RegulatoryDeliveries.Enqueue(new JsonObject
            {
                ["clientName"] = request.Headers["client-name"].ToString(),
                ["clientVersion"] = request.Headers["client-version"].ToString(),
                ["body"] = body
            });
            return Results.Ok();
        });
        app.MapPost("/api/data-collection/telemetry", async (HttpRequest request) =>
        {
            var expectedKey = Seed.Section("dataCollection")?["functionsKey"]?.GetValue<string>();
            if (!string.IsNullOrEmpty(expectedKey) && request.Headers["x-functions-key"] != expectedKey)
            {
                return Results.Unauthorized();
            }

            if (await ReadJsonAsync(request) is not JsonObject body || body["Payload"] is not JsonArray)
            {
                return Results.BadRequest("A telemetry batch has a Payload");
            }

            TelemetryBatches.Enqueue(body);
            return Results.Created("/admin/data-collection/telemetry", null);
        });
        app.MapGet("/admin/data-collection/regulatory", () => Results.Ok(RegulatoryDeliveries.ToArray()));
        app.MapGet("/admin/data-collection/telemetry", () => Results.Ok(TelemetryBatches.ToArray()));
        return app;
    }

    private static async Task<JsonNode> ReadJsonAsync(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        try
        {
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        }
        catch (System.Text.Json.JsonException)
        {
            return null;
        }
    }
}
