/*
 * Event metadata for a single hearing aid, serialized as one flat, indented JSON object where
 * hearing aid fields sit beside the common metadata keys.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Component.DataCollection.Models.DataAnalytics;

internal class MonauralEventMetaData : EventMetaData
{
    private readonly JsonSerializerOptions jsonSerializerOptions = new()
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    [JsonInclude]
    public HearingAidMetaData HearingAidMetaData { get; set; }

    public override string Serialize()
    {
        Dictionary<string, object> metaDataDictionary = GetMetaDataDictionary();

        if (HearingAidMetaData != null)
        {
            // An empty delimiter gives unsuffixed keys such as "ha_model". Assigning through the
            // indexer overwrites an equal key, where Add would throw.
            foreach (KeyValuePair<string, object> item in GetHearingAidMetaDataDictionary(HearingAidMetaData,
                         string.Empty))
                metaDataDictionary[item.Key] = item.Value;
        }

        // These options drop null entries, such as an unset OsVersion.
        return JsonSerializer.Serialize(metaDataDictionary, jsonSerializerOptions);
    }
}
