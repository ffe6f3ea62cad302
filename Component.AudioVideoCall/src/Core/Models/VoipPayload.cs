/*
 * VoIP payload fields mapped to camel-case JSON keys, plus a readable multi-line ToString.
 */
using Newtonsoft.Json;
using System.Text;


namespace Component.AudioVideoCall.Core.Models
{
    public class VoipPayload
    {
        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        [JsonProperty("sessionId")]
        public string SessionId { get; set; }

        [JsonProperty("origin")]
        public CallOrigin Origin { get; set; }

        /// <summary>
        /// This CorrelationContext is a plain string, not the CorrelationContext model class of the
        /// same name.
        /// </summary>
        [JsonProperty("correlationContext")]
        public string CorrelationContext { get; set; }

        [JsonProperty("callType")]
        public CallType CallType { get; set; }

        [JsonProperty("connexxVersion")]
        public string ConnexxVersion { get; set; }

        /// <summary>
        /// Writes one labelled line per field, each starting with a space and ending in a newline;
        /// ConnexxVersion is left out. Enum fields print their member names, such as Video.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new();
            stringBuilder.AppendLine(" Request Id : " + RequestId);
            stringBuilder.AppendLine(" Session Id : " + SessionId);
            stringBuilder.AppendLine(" CallOrigin : " + Origin.ToString());
            stringBuilder.AppendLine(" CorrelationContext : " + CorrelationContext);
            stringBuilder.AppendLine(" CallType : " + CallType.ToString());

            return stringBuilder.ToString();
        }
    }
}
