namespace Component.DataCollection.Models;

using Component.Contracts.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Represents the DataTrackingPayload class
/// Implements the <see cref="ISerializable" />.
/// </summary>
[Serializable]
public sealed class DataTrackingPayload : ISerializable
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DataTrackingPayload" /> class.
    /// </summary>
    /// <param name="timeStamp">The timestamp of the <see cref="DataTrackingPayload" />.</param>
    /// <param name="eventType">The type of the <see cref="DataTrackingPayload" />.</param>
    /// <param name="fields">The properties of the <see cref="DataTrackingPayload" />.</param>
    [JsonConstructor]
    public DataTrackingPayload(DateTime timeStamp, string eventType, IDictionary<string, string> fields)
    {
        TimeStamp = timeStamp;
        EventType = eventType;
        Fields = fields;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataTrackingPayload" /> class.
    /// </summary>
    /// <param name="dataTrackingEvent">The data tracking event of the <see cref="DataTrackingPayload" />.</param>
    [JsonConstructor]
    public DataTrackingPayload(DataTrackingEvent dataTrackingEvent)
    {
        // The timestamp is taken when the payload is built, not when the event happened.
        TimeStamp = new DateTimeOffset(DateTime.Now).UtcDateTime;
        EventType = dataTrackingEvent.EventType;
        Fields = new Dictionary<string, string>();

        foreach (KeyValuePair<string, object> field in dataTrackingEvent.Fields)
        {
            // A null field value throws NullReferenceException here.
            Fields.Add(field.Key, field.Value.ToString());
        }
    }

    /// <summary>
    /// INTERNAL: parameterless constructor for mobile services!
    /// </summary>
    [JsonConstructor]
    internal DataTrackingPayload()
    {
        // Fields is never null, even for an empty payload.
        Fields = new Dictionary<string, string>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataTrackingPayload"/> class.
    /// </summary>
    /// <param name="info">The information.</param>
    /// <param name="context">The context.</param>
    private DataTrackingPayload(SerializationInfo info, StreamingContext context)
    {
        ArgumentNullException.ThrowIfNull(info);

        TimeStamp = info.GetDateTime(nameof(TimeStamp));
        EventType = info.GetString(nameof(EventType));

        Fields = new Dictionary<string, string>();
        // The Fields entry holds the count of pairs; each pair i is stored under Key_i and
        // Value_i, as written by GetObjectData.
        int count = info.GetInt32(nameof(Fields));
        for (int i = 0; i < count; i++)
        {
            string? key = info.GetString($"Key_{i}");
            string value = info.GetString($"Value_{i}");
            // Assigning by indexer means a repeated key keeps its last value.
            Fields[key!] = value! ;
        }
    }

    /// <summary>
    /// Gets the timestamp of the <see cref="DataTrackingPayload" />.
    /// </summary>
    public DateTime TimeStamp { get; }
    /// <summary>
    /// Gets the type of the <see cref="DataTrackingPayload" />.
    /// </summary>
    public string EventType { get; }
    /// <summary>
    /// Gets a modifyable list D'ictionary with key value pairs.
    /// </summary>
    public IDictionary<string, object>? Meta { get; set; }
    /// <summary>
    /// Gets the a dictionary with key value pairs.
    /// </summary>
    public IDictionary<string, string> Fields { get; }

    /// <summary>
    /// Populates a <see cref="SerializationInfo">SerializationInfo</see> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The information.</param>
    /// <param name="context">The context.</param>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        ArgumentNullException.ThrowIfNull(info);

        info.AddValue(nameof(TimeStamp), TimeStamp);
        info.AddValue(nameof(EventType), EventType);

        // The count is written first so the deserializing constructor knows how many indexed pairs
        // to read.
        info.AddValue("Fields", Fields.Count);
        int i = 0;
        foreach (KeyValuePair<string, string> pair in Fields)
        {
            info.AddValue($"Key_{i}", pair.Key);
            info.AddValue($"Value_{i}", pair.Value);
            i++;
        }
    }
}
