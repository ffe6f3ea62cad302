using System.Collections.Generic;

namespace Component.Http.Abstractions
{
    /// <summary>
    /// Headers that tie a backend call to the app's logs.
    /// </summary>
    public interface ICorrelationService
    {
        /// <summary>
        /// The correlation headers for a call.
        /// </summary>
        IDictionary<string, string> GetCorrelationHeader();

        /// <summary>
        /// The correlation headers for a call, naming the operation.
        /// </summary>
        IDictionary<string, string> GetCorrelationHeader(string operationName);
    }
}
