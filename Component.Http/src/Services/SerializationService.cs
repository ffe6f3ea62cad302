using Component.Http.Services.Contracts;
using Newtonsoft.Json;

namespace Component.Http.Services
{
    /// <summary>
    /// JSON through Newtonsoft.Json with its default settings.
    /// </summary>
    public class SerializationService : ISerializationService
    {
        /// <inheritdoc />
        public string SerializeJsonString(object value) => JsonConvert.SerializeObject(value);

        /// <inheritdoc />
        public Task<string> SerializeJsonStringAsync(object value, bool indented) =>
            Task.Run(() => JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None));

        /// <inheritdoc />
        public T DeserializeJsonString<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
