// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// How the entries of one type are shown in the log viewer.
    /// </summary>
    public class LogEntryConfiguration
    {
        /// <summary>
        /// Text colour as a hex string, e.g. "#FF0000".
        /// </summary>
        public string ColorCode { get; init; }

        /// <summary>
        /// False hides the entries of this type.
        /// </summary>
        public bool ShouldShowInLog { get; init; }
    }
}
