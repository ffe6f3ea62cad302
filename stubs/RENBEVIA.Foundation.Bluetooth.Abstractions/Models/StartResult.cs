// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Result of starting the programming service.
    /// </summary>
    public class StartResult
    {
        /// <summary>
        /// Creates the result.
        /// </summary>
        public StartResult(OpenResult openResult)
        {
            OpenResult = openResult;
        }

        /// <summary>
        /// How opening the service ended.
        /// </summary>
        public OpenResult OpenResult { get; }
    }
}
