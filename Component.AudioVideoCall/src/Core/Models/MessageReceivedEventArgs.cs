/*
 * Immutable event data carrying one keyed string value for a session.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Component.AudioVideoCall.Core.Models
{
    public class MessageReceivedEventArgs : EventArgs
    {
        public string SessionId { get; }

        public string Key { get; }

        public string Value { get; }


        public MessageReceivedEventArgs(string sessionId, string key, string value)
        {
            SessionId = sessionId;
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Serializes itself with camel-case property names. For example, session s1, key callState
        /// and value Join gives sessionId s1, key callState and value Join as JSON fields.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            });
        }
    }
}
