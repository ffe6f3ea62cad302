// Stand-in for the product's backend servers: their data, in memory, seeded from seed.json.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend;

/// <summary>
/// The servers' data as one JSON document (seeded from the seed file) and the tokens issued at
/// connect. Every read and write holds one lock; reads hand out copies.
/// </summary>
public sealed class BackendStore
{
    private readonly object _gate = new();
    private readonly JsonObject _data;
    private readonly Dictionary<string, JsonObject> _tokens = new();

    /// <summary>
    /// A store holding the document.
    /// </summary>
    public BackendStore(JsonObject data)
    {
        _data = data;
    }

    /// <summary>
    /// A store seeded from the JSON file.
    /// </summary>
    public static BackendStore Load(string seedPath) =>
        new((JsonObject)JsonNode.Parse(File.ReadAllText(seedPath)));

    /// <summary>
    /// A copy of what the function reads from the document.
    /// </summary>
    public JsonNode Read(Func<JsonObject, JsonNode> read)
    {
        lock (_gate)
        {
            return read(_data)?.DeepClone();
        }
    }

    /// <summary>
    /// Changes the document; the result is handed out as a copy.
    /// </summary>
    public JsonNode Write(Func<JsonObject, JsonNode> write)
    {
        lock (_gate)
        {
            return write(_data)?.DeepClone();
        }
    }

    /// <summary>
    /// Changes the patient with the uuid; null when there is no such patient, else a copy of the
    /// result.
    /// </summary>
    public JsonNode WritePatient(string patientUuid, Func<JsonObject, JsonNode> write) =>
        Write(data => PatientOf(data, patientUuid) is { } patient ? write(patient) : null);

    /// <summary>
    /// The array under the name, created empty when the document has none.
    /// </summary>
    public static JsonArray ArrayOf(JsonObject parent, string name)
    {
        if (parent[name] is not JsonArray array)
        {
            parent[name] = array = new JsonArray();
        }

        return array;
    }

    /// <summary>
    /// The object under the name, created empty when the document has none.
    /// </summary>
    public static JsonObject ObjectOf(JsonObject parent, string name)
    {
        if (parent[name] is not JsonObject child)
        {
            parent[name] = child = new JsonObject();
        }

        return child;
    }

    /// <summary>
    /// The patient with the uuid, or null.
    /// </summary>
    public static JsonObject PatientOf(JsonObject data, string patientUuid) =>
        ArrayOf(data, "Patients").OfType<JsonObject>()
            .FirstOrDefault(patient => string.Equals((string)patient["PatientUuid"], patientUuid, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Issues a token carrying the claims, in the form of an unsigned JWT (the app reads claims
    /// from it); later calls carry it as their bearer token.
    /// </summary>
    public string IssueToken(JsonObject claims)
    {
        claims["jti"] = Guid.NewGuid().ToString();
        var token = $"{Encode(new JsonObject { ["alg"] = "none", ["typ"] = "JWT" })}.{Encode(claims)}.";
        lock (_gate)
        {
            _tokens[token] = (JsonObject)claims.DeepClone();
        }

        return token;
    }

    /// <summary>
    /// A copy of the claims of an issued token, or null for a token the store did not issue.
    /// </summary>
    public JsonObject ClaimsOf(string token)
    {
        lock (_gate)
        {
            return token != null && _tokens.TryGetValue(token, out var claims) ? (JsonObject)claims.DeepClone() : null;
        }
    }

    private static string Encode(JsonNode node) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(node.ToJsonString())).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
