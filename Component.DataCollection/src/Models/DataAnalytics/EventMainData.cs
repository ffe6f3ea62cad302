namespace Component.DataCollection.Models.DataAnalytics;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// Represents the main event data used for tracking events related to regulatory compliance.
/// </summary>
internal class EventMainData
{
    [JsonIgnore]
    private readonly JsonSerializerOptions jsonSerializerOptions = new()
    {
        WriteIndented = true
    };

    /// <summary>
    /// Gets or sets the client ID associated with the event.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("client_id")]
    public string ClientID { get; set; }

    /// <summary>
    /// Gets or sets the date of the event.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("date")]
    public DateTime EventDate { get; set; }

    /// <summary>
    /// Gets or sets a collection of event-related data.
    /// </summary>
    public IDictionary<string, string> EventDataCollection { get; set; }

    /// <summary>
    /// Serializes the EventMainData object to a JSON string.
    /// </summary>
    /// <returns>A <see cref="string"/> representing the JSON-serialized object.</returns>
    public string Serialize()
    {
        // "client_id" and "date" are appended after the event properties, so ToDictionary throws
        // if the collection already holds either key.
        var dictionary = (EventDataCollection ?? new Dictionary<string, string>())
            .Append(new KeyValuePair<string, string>("client_id", ClientID))
            .Append(new KeyValuePair<string, string>("date", EventDate.ToString("o", CultureInfo.InvariantCulture)))
            .ToDictionary(item => item.Key, item => item.Value);

        return JsonSerializer.Serialize(dictionary, jsonSerializerOptions);
    }
}
