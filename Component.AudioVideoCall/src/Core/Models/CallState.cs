/*
 * Call state values; CallStateValue is a narrower set holding only Join, Declined and Leave.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum CallState
    {
        None,
        Join,
        Declined,
        Leave,
        Accepted,
        Timeout
    }

    public enum CallStateValue
    {
        Join,
        Declined,
        Leave
    }
}
