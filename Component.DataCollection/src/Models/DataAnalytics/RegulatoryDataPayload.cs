/*
 * Combines one metadata object and a list of main data entries into a JSON document with
 * "metadata" and "maindata" keys.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Component.DataCollection.Models.DataAnalytics;

internal class RegulatoryDataPayload
{
    [JsonInclude]
    [JsonPropertyName("metadata")]
    public EventMetaData MetaData { get; set; }

    [JsonInclude]
    [JsonPropertyName("maindata")]
    public List<EventMainData> MainData { get; set; }

    public string Serialize()
    {
        // Each part runs its own Serialize and is parsed back into a JsonElement, so the custom
        // layout, such as flattened monaural keys, is embedded instead of the declared property
        // shape.
        object metadataJson = MetaData != null
            ? JsonSerializer.Deserialize<object>(MetaData.Serialize(), (JsonSerializerOptions)null)
            : null;

        // A null MainData becomes an empty array, while a null MetaData is written as "metadata":
        // null.
        List<object> mainDatasJson = MainData != null
            ? MainData.Select(md =>
                JsonSerializer.Deserialize<object>(md.Serialize(), (JsonSerializerOptions)null)).ToList()
            : [];

        Dictionary<string, object> payload = new()
        {
            { "metadata", metadataJson },
            { "maindata", mainDatasJson }
        };

        return JsonSerializer.Serialize(payload);
    }
}
