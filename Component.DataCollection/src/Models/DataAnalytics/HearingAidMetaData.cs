/*
 * Describes one hearing aid, with JSON names used when the object is serialized directly.
 * MonauralEventMetaData instead flattens these values through
 * EventMetaData.GetHearingAidMetaDataDictionary.
 */
using System.Text.Json.Serialization;

namespace Component.DataCollection.Models.DataAnalytics;

internal class HearingAidMetaData
{
    [JsonInclude]
    [JsonPropertyName("ha_unique_id")]
    public string HaUniqueId { get; set; }

    [JsonInclude]
    [JsonPropertyName("ha_serial_no")]
    public string HaSerialNumber { get; set; }

    /// <summary>
    /// Shell number and performance default to "n.a.", while every other field starts as null.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("ha_shell_no")]
    public string HaShellNo { get; set; } = "n.a.";

    [JsonInclude]
    [JsonPropertyName("ha_brand")]
    public string HaBrand { get; set; }

    [JsonInclude]
    [JsonPropertyName("ha_platform")]
    public string HaPlatform { get; set; }

    [JsonInclude]
    [JsonPropertyName("ha_family")]
    public string HaFamily { get; set; }

    /// <summary>
    /// As a public property it is serialized by System.Text.Json whether or not JsonInclude is
    /// present.
    /// </summary>
    [JsonPropertyName("ha_model")]
    public string HaModel { get; set; }

    [JsonInclude]
    [JsonPropertyName("ha_performance")]
    public string HaPerformance { get; set; } = "n.a.";

    [JsonInclude]
    [JsonPropertyName("ha_side")]
    public string HaSide { get; set; }

    /// <summary>
    /// Skipped in direct serialization when null. The flattened dictionary path still writes the
    /// key with a null value.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("ha_fw_version")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string HaFwVersion { get; set; }
}
