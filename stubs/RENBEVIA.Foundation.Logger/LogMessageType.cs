// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Logger (not served by any registry).
namespace RENBEVIA.Foundation.Logger
{
    /// <summary>
    /// Kinds of log entries; a LogMessage carries the name as its Type.
    /// </summary>
    public enum LogMessageType
    {
        Message,
        Error,
        Exception,
        TestAutomation
    }
}
