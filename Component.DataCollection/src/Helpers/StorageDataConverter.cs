using System;
using System.Text;
using Component.DataCollection.Models;
using Component.DataCollection.Services;
using Newtonsoft.Json;

namespace Component.DataCollection.Helpers;

/// <summary>
///     Class for converting <see cref="StorageData" /> to
///     <see cref="StorageDataDbRepresentation" /> and back.
/// </summary>
internal static class StorageDataConverter
{
    /// <summary>
    ///     Converts <see cref="IStorageData" /> to <see cref="StorageDataDbRepresentation" />
    /// </summary>
    /// <param name="data"> The data to convert</param>
    /// <returns>
    ///     The converted the IStorageDatabaseModel.
    /// </returns>
    /// <exception cref="ArgumentNullException">data</exception>
    public static StorageDataDbRepresentation ConvertIStorageDataToIStorageDatabaseRepresentation(
        IStorageData data)
    {
        // Address is copied as is; only the payload is converted.
        if (data == null) throw new ArgumentNullException(nameof(data), "Storage data are missing.");

        // DateTimeOffset.DateTime drops the offset, so the stored time is the clock time with no
        // zone. A value made at 10:00 +02:00 is stored as 10:00.
        return new StorageDataDbRepresentation
        {
            Address = data.Address,
            Payload = ObjectToByteArray(data.Payload),
            TimeStamp = data.CreationTime.DateTime
        };
    }

    /// <summary>
    ///     Converts <see cref="StorageDataDbRepresentation" /> to <see cref="IStorageData" />
    /// </summary>
    /// <param name="data"> The data to convert</param>
    /// <returns>
    ///     The converted the IStorageDatabaseModel.
    /// </returns>
    /// <exception cref="ArgumentNullException">data</exception>
    public static IStorageData ConvertIStorageDatabaseRepresentationToIStorageData(
        StorageDataDbRepresentation data)
    {
        if (data == null) throw new ArgumentNullException(nameof(data), "Storage data are missing.");

        // A null Payload throws from Encoding.GetString before deserialization runs.
        DataTrackingPayload dataTrackingPayload = ByteArrayToObject(data.Payload);
        // CreationTime is assigned from a DateTime, so the offset is supplied by the implicit
        // conversion and not taken from the stored value.
        return new StorageData(data.Address, dataTrackingPayload)
        {
            CreationTime = data.TimeStamp
        };
    }

    /// <summary>
    ///     Converts a byte array back into an object using JSON deserialization.
    /// </summary>
    /// <param name="payloadBytes"> The byte array to convert back into an object.</param>
    /// <returns>
    ///     The object that was stored in the byte array.
    /// </returns>
    /// <exception cref="ArgumentNullException">payloadBytes</exception>
    private static DataTrackingPayload ByteArrayToObject(byte[] payloadBytes)
    {
        // Payload bytes are UTF-8 JSON, which ObjectToByteArray writes.
        var json = Encoding.UTF8.GetString(payloadBytes);
        return JsonConvert.DeserializeObject<DataTrackingPayload>(json);
    }

    /// <summary>
    ///     Converts an object into a byte array using JSON serialization.
    /// </summary>
    /// <param name="payload"> The object to be converted to a byte array.</param>
    /// <returns>
    ///     A byte array representing the object.
    /// </returns>
    private static byte[] ObjectToByteArray(object payload)
    {
        // Default settings; TypeNameHandling stays off, so no type names are written into the
        // JSON.
        var deserializationSettings = new JsonSerializerSettings();
        var json = JsonConvert.SerializeObject(payload, deserializationSettings);
        return Encoding.UTF8.GetBytes(json);
    }
}
