// Stand-in for the product's digital-assistant backend: the dialog graph and the values kept per hearing-aid assistant.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The assistant's calls under <c>/api/digitalassistant</c>: the dialog graph from the seed's
/// <c>DigitalAssistant.DialogGraph</c>, starting at the node the app asks for, with an ETag; and the
/// original fitting setting and chatbot backend state stored per assistant id.
/// </summary>
public static class DigitalAssistantEndpoints
{
    private const string Section = "DigitalAssistant";
    private const string Assistants = "Assistants";
    private const string OriginalFittingSetting = "OriginalFittingSetting";
    private const string ChatbotBackendState = "ChatbotBackendState";

    /// <summary>
    /// Maps the assistant's calls.
    /// </summary>
    public static void MapDigitalAssistant(this WebApplication app)
    {
        var assistant = app.MapGroup("/api/digitalassistant");

        assistant.MapPost("/dialoggraph", (JsonObject request, HttpContext context, BackendStore store) =>
        {
            var beginningNode = (string)request["BeginingNode"];
            var graph = store.Read(data => FindNode(data[Section]?["DialogGraph"], beginningNode) is { } root
                ? new JsonObject { ["DialogRoot"] = root.DeepClone(), ["StandardNodeTexts"] = data[Section]["StandardNodeTexts"]?.DeepClone() }
                : null);
            if (graph == null)
            {
                return Results.NotFound();
            }

            var etag = ETagOf(graph);
            if (string.Equals((string)request["Etag"], etag, StringComparison.Ordinal))
            {
                return Results.StatusCode(StatusCodes.Status304NotModified);
            }

            context.Response.Headers.ETag = etag;
            return Results.Json(graph);
        });

        assistant.MapPut("/{guid}/original-fitting-setting", (string guid, JsonObject setting, BackendStore store) =>
        {
            store.Write(data => AssistantOf(data, guid)[OriginalFittingSetting] = setting.DeepClone());
            return Results.NoContent();
        });

        assistant.MapGet("/{guid}/original-fitting-setting", (string guid, BackendStore store) => Stored(store, guid, OriginalFittingSetting));

        assistant.MapPut("/{guid}/chatbot-backend-state", async (string guid, HttpRequest request, BackendStore store) =>
        {
            using var reader = new StreamReader(request.Body);
            var body = await reader.ReadToEndAsync();
            var state = string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body);
            store.Write(data => AssistantOf(data, guid)[ChatbotBackendState] = state);
            return Results.NoContent();
        });

        assistant.MapGet("/{guid}/chatbot-backend-state", (string guid, BackendStore store) => Stored(store, guid, ChatbotBackendState));
    }

    /// <summary>
    /// The value stored under the name for the assistant; 404 when none was stored.
    /// </summary>
    private static IResult Stored(BackendStore store, string guid, string name)
    {
        var found = store.Read(data => data[Section]?[Assistants]?[guid.ToLowerInvariant()] is JsonObject values && values.ContainsKey(name)
            ? new JsonObject { ["Value"] = values[name]?.DeepClone() }
            : null);
        return found == null ? Results.NotFound() : Results.Content(found["Value"]?.ToJsonString() ?? "null", "application/json");
    }

    private static JsonObject AssistantOf(JsonObject data, string guid) =>
        BackendStore.ObjectOf(BackendStore.ObjectOf(BackendStore.ObjectOf(data, Section), Assistants), guid.ToLowerInvariant());

    /// <summary>
    /// The first node, depth first, with the name.
    /// </summary>
    private static JsonNode FindNode(JsonNode node, string name)
    {
        if (node is not JsonObject nodeObject)
        {
            return null;
        }

        if (string.Equals((string)nodeObject["Name"], name, StringComparison.Ordinal))
        {
            return nodeObject;
        }

        return (nodeObject["Children"] as JsonArray)?.Select(child => FindNode(child, name)).FirstOrDefault(found => found != null);
    }

    private static string ETagOf(JsonNode graph) =>
        $"\"{Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(graph.ToJsonString())))}\"";
}
