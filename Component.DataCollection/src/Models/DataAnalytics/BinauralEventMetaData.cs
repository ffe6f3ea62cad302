/*
 * Serializes binaural event metadata to one flat, indented JSON object. It starts from the base
 * metadata dictionary and then merges in the left and right hearing aid entries, each keyed with
 * its side suffix.
 */
namespace Component.DataCollection.Models.DataAnalytics;

using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// Represents the metadata of a binaural event.
/// </summary>
internal class BinauralEventMetaData : EventMetaData
{
    private readonly JsonSerializerOptions jsonSerializerOptions = new()
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    [JsonInclude]
    public HearingAidMetaData LeftHearingAidMetaData { get; set; }

    [JsonInclude]
    public HearingAidMetaData RightHearingAidMetaData { get; set; }

    public override string Serialize()
    {
        var eventMetaDataDictionary = GetMetaDataDictionary();

        // Merge LeftHearingAidMetaData if it exists
        if (LeftHearingAidMetaData != null)
        {
            foreach (var pair in GetHearingAidMetaDataDictionary(LeftHearingAidMetaData, LeftSideSuffix))
            {
                // Assigning through the indexer overwrites a key that is already present instead
                // of throwing, so a side entry with the same key as a base entry replaces it.
                eventMetaDataDictionary[pair.Key] = pair.Value;
            }
        }

        // Merge RightHearingAidMetaData if it exists
        if (RightHearingAidMetaData != null)
        {
            foreach (var pair in GetHearingAidMetaDataDictionary(RightHearingAidMetaData, RightSideSuffix))
            {
                // The right side is merged after the left, so on any key collision the right value
                // is the one written.
                eventMetaDataDictionary[pair.Key] = pair.Value;
            }
        }

        return JsonSerializer.Serialize(eventMetaDataDictionary, jsonSerializerOptions);
    }
}
