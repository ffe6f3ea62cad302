using System.Threading.Tasks;

namespace Component.Http.Services.Contracts
{
    /// <summary>
    /// Turns objects into JSON text and back.
    /// </summary>
    public interface ISerializationService
    {
        /// <summary>
        /// The object as JSON text.
        /// </summary>
        string SerializeJsonString(object value);

        /// <summary>
        /// The object as JSON text, indented when asked, made off the calling thread.
        /// </summary>
        Task<string> SerializeJsonStringAsync(object value, bool indented);

        /// <summary>
        /// The JSON text read as T.
        /// </summary>
        T DeserializeJsonString<T>(string json);
    }
}
