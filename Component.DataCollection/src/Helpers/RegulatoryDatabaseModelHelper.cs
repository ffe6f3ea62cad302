using Component.DataCollection.Models.DataAnalytics;
using Newtonsoft.Json;

namespace Component.DataCollection.Helpers;

/// <summary>
///     Provides helper methods for serializing and deserializing EventMainData properties of RegulatoryDatabaseModel.
/// </summary>
public static class RegulatoryDatabaseModelHelper
{
    /// <summary>
    ///     Retrieves EventMainData from the RegulatoryDatabaseModel.
    /// </summary>
    /// <param name="model">The RegulatoryDatabaseModel.</param>
    /// <returns>The deserialized EventMainData object, or null if not found.</returns>
    internal static EventMainData GetEventMainData(this RegulatoryDatabaseModel model)
    {
        // Uses Newtonsoft.Json, not System.Text.Json, so attributes from System.Text.Json such as
        // JsonPropertyName are not applied. Empty or "null" JSON gives null.
        return JsonConvert.DeserializeObject<EventMainData>(model.EventDataJson);
    }

    /// <summary>
    ///     Sets the serialized EventMainData in the RegulatoryDatabaseModel.
    /// </summary>
    /// <param name="model">The RegulatoryDatabaseModel.</param>
    /// <param name="eventMainData">The EventMainData object to serialize.</param>
    internal static void SetEventMainData(this RegulatoryDatabaseModel model, EventMainData eventMainData)
    {
        // Must be read back with GetEventMainData so both sides use the same serializer.
        model.EventDataJson = JsonConvert.SerializeObject(eventMainData);
    }
}
