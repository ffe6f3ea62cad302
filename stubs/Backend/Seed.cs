// Stands in for the backends' own data: the sections of seed.json beside the server.
using System.Text.Json.Nodes;

namespace Backend;

/// <summary>
/// The server's seed data file, read once.
/// </summary>
public static class Seed
{
    private static readonly Lazy<JsonObject> Data = new(() =>
        JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!.AsObject());

    /// <summary>
    /// The named section, null when the seed has none.
    /// </summary>
    public static JsonNode Section(string name) => Data.Value[name];
}
