// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Serialization (not served by any registry).
using Newtonsoft.Json;

namespace RENBEVIA.Foundation.Serialization
{
    /// <summary>
    /// JSON serialization of any object.
    /// </summary>
    public static class SerializationExtensions
    {
        /// <summary>
        /// The object as JSON text.
        /// </summary>
        public static string Serialize(this object value) => JsonConvert.SerializeObject(value);
    }
}
