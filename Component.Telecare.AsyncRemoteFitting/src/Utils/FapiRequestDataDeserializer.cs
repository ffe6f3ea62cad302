/*
 * Reads a JSON object holding serial numbers and optional left and right FAPI requests, and builds
 * a FittingSettingsDto from it. Each request is read with a settings object that registers the
 * nested converters below, so a request, its data sets, its data items, their identities and their
 * values each go through their own converter. The converters only read; writing with any of them
 * throws NotSupportedException. Any failure while parsing, including one thrown by a converter, is
 * turned into a default DTO that carries the exception, not rethrown.
 */
using Component.Telecare.AsyncRemoteFitting.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

using System.Diagnostics.CodeAnalysis;

namespace Component.Telecare.AsyncRemoteFitting.Utils;

/// <summary>
/// Implements deserialization of FAPI request and its data
/// </summary>
[ExcludeFromCodeCoverage]
public class FapiRequestDataDeserializer : IFapiRequestDataDeserializer
{
    /// <summary>
    /// Shared by the WriteJson override of every converter, since none of them supports writing.
    /// </summary>
    private const string _notImplementedExcpetionMessage = "this method is not implemented.";

    /// <summary>
    /// Deserializes the meta data for library fittings.
    /// </summary>
    /// <param name="fittingSettingsJsonString">The fitting settings json string.</param>
    /// <returns></returns>
    public FittingSettingsDto DeserializeFapiMetaData(string fittingSettingsJsonString)
    {
        // This check sits outside the try block, so a null or blank input throws ArgumentException
        // to the caller instead of giving a default DTO.
        ArgumentException.ThrowIfNullOrWhiteSpace(fittingSettingsJsonString);
        FapiRequest leftFapiRequest = null;
        FapiRequest rightFapiRequest = null;

        try
        {
            // The top level is read loosely. Indexing this dictionary by a key that is not in the
            // JSON throws KeyNotFoundException, which the catch below turns into a default DTO.
            var parsed = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(fittingSettingsJsonString);

            var serialNumbers = JsonConvert.DeserializeObject<Dictionary<string, string>>(parsed["SerialNumbers"].ToString()) as Dictionary<string, string>;

            if (parsed["LeftFapiRequest"] != null)
            {
                // The settings from GetSerializerSetting are needed here so the abstract
                // FapiRequest and its nested types can be built through the custom converters.
                leftFapiRequest = JsonConvert.DeserializeObject<FapiRequest>(parsed["LeftFapiRequest"].ToString(), GetSerializerSetting()) as FapiRequest;
            }

            if (parsed["RightFapiRequest"] != null)
            {
                rightFapiRequest = JsonConvert.DeserializeObject<FapiRequest>(parsed["RightFapiRequest"].ToString(), GetSerializerSetting()) as FapiRequest;
            }

            // The constructor takes the right request before the left one, the reverse of the
            // order they are read in.
            return new FittingSettingsDto(serialNumbers, rightFapiRequest, leftFapiRequest);
        }
        catch (Exception ex)
        {
            // Any parse or converter error ends here, so callers see a default DTO holding the
            // exception rather than a thrown error.
            return FittingSettingsDto.CreateDefaultDto(ex);
        }
    }

    /// <summary>
    /// A new settings object is built on each call, with a string-based enum converter and one
    /// converter for each FAPI type.
    /// </summary>
    private static JsonSerializerSettings GetSerializerSetting()
    {
        return new JsonSerializerSettings()
        {
            Converters = { new Newtonsoft.Json.Converters.StringEnumConverter(), new FapiRequestJsonConverter(),
                new FapiDataSetJsonConverter(), new FapiDataJsonConverter(), new FapiIdJsonConverter(), new FapiValueJsonConverter() }
        };
    }

    #region Fapi request specific serializer implementation
    private sealed class FapiRequestJsonConverter : JsonConverter<FapiRequest>
    {
        public override FapiRequest ReadJson(JsonReader reader, Type objectType, FapiRequest existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jobject = JObject.Load(reader);
            // Every request is built as a RegularRequest. "Data" maps each ProgramSlot to a data
            // set, and passing the serializer sends each set through FapiDataSetJsonConverter.
            return new RegularRequest(jobject["Data"].ToObject<Dictionary<ProgramSlot, FapiDataSet>>(serializer));
        }

        public override void WriteJson(JsonWriter writer, FapiRequest value, JsonSerializer serializer)
        {
            throw new NotSupportedException(_notImplementedExcpetionMessage);
        }
    }

    private sealed class FapiDataSetJsonConverter : JsonConverter<FapiDataSet>
    {
        public override FapiDataSet ReadJson(JsonReader reader, Type objectType, FapiDataSet existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jobject = JObject.Load(reader);

            // Each item in the "Data" list goes through FapiDataJsonConverter because the
            // serializer is passed along.
            var fapiDataSet = jobject["Data"].ToObject<IList<FapiData>>(serializer);

            var programNumber = jobject["ProgramNumber"].Value<uint>();

            // WorkingMode is matched to a Workmode member, and a value that does not match stops
            // the read with an error.
            if (!Enum.TryParse(jobject["WorkingMode"].Value<string>(), out Workmode mode))
            {
                throw new JsonSerializationException("Failed to parse WorkingMode.");
            }

            return new FapiDataSet(fapiDataSet, mode, programNumber);
        }

        public override void WriteJson(JsonWriter writer, FapiDataSet value, JsonSerializer serializer)
        {
            throw new NotSupportedException(_notImplementedExcpetionMessage);
        }
    }

    private sealed class FapiDataJsonConverter : JsonConverter<FapiData>
    {
        public override FapiData ReadJson(JsonReader reader, Type objectType, FapiData existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jobject = JObject.Load(reader);

            // Identity and Value are read with the serializer, so they go through
            // FapiIdJsonConverter and FapiValueJsonConverter.
            var identifier = jobject["Identity"].ToObject<FapiId>(serializer);

            var value = jobject["Value"].ToObject<FapiValue>(serializer);

            // These are read without the serializer; Json.NET reads a byte[] from a base64 string.
            var requestStream = jobject["RequestStream"].ToObject<byte[]>();
            var answerStream = jobject["AnswerStream"].ToObject<byte[]>();

            var errorCode = jobject["ErrorCode"].Value<int?>();

            // Every item is built as a FapiRequestData. ErrorCode is set after construction and
            // stays null when the JSON value is null.
            var res = new FapiRequestData(identifier, value, requestStream, answerStream);
            res.ErrorCode = errorCode;
            return res;
        }

        public override void WriteJson(JsonWriter writer, FapiData value, JsonSerializer serializer)
        {
            throw new NotSupportedException(_notImplementedExcpetionMessage);
        }
    }

    private sealed class FapiIdJsonConverter : JsonConverter<FapiId>
    {
        public override FapiId ReadJson(JsonReader reader, Type objectType, FapiId existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jobject = JObject.Load(reader);
            // Service and Identifier are nullable, so a JSON null is kept as null.
            var service = jobject["Service"].Value<uint?>();
            var identifier = jobject["Identifier"].Value<uint?>();

            // Mode must match a FapiRequestMode member, or the read fails.
            if (!Enum.TryParse(jobject["Mode"].Value<string>(), out FapiRequestMode mode))
            {
                throw new JsonSerializationException("Failed to parse Mode.");
            }

            return new FapiId(service, identifier, mode);
        }

        public override void WriteJson(JsonWriter writer, FapiId value, JsonSerializer serializer)
        {
            throw new NotSupportedException(_notImplementedExcpetionMessage);
        }
    }

    private sealed class FapiValueJsonConverter : JsonConverter<FapiValue>
    {
        public override FapiValue ReadJson(JsonReader reader, Type objectType, FapiValue existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jobject = JObject.Load(reader);

            // BitCount is read before the shape is chosen because both the scalar and the vector
            // form need it.
            var bitCount = jobject["BitCount"].Value<uint>();

            // "Value" is checked first, so {"BitCount":8,"Value":5} gives a FapiScalarValue of 5
            // with 8 bits even if "Values" is also present.
            if (jobject["Value"] != null)
            {
                var value = jobject["Value"].Value<uint>();
                return new FapiScalarValue(value, bitCount);
            }

            // Used only when there is no "Value" property. {"BitCount":8,"Values":[1,2]} gives a
            // FapiVectorValue holding 1 and 2.
            if (jobject["Values"] != null)
            {
                var vector = jobject["Values"].ToObject<IReadOnlyCollection<UInt32>>(serializer);
                return new FapiVectorValue(vector, bitCount);
            }

            // An object with neither property is rejected, and the message includes the whole
            // object.
            throw new JsonSerializationException($"Unsupported Value/Values type: {jobject}");
        }

        public override void WriteJson(JsonWriter writer, FapiValue value, JsonSerializer serializer)
        {
            throw new NotSupportedException(_notImplementedExcpetionMessage);
        }
    }
    #endregion
}
