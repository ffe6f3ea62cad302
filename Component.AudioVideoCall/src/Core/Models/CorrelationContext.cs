/*
 * Two string identifiers carried together: a request id and a session context.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public class CorrelationContext
    {
        public string RequestId { get; set; }

        public string SessionContext { get; set; }
    }
}
