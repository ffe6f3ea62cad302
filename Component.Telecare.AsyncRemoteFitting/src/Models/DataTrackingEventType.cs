/*
 * Holds one tracking event type name as a static readonly string.
 */
namespace Component.Telecare.AsyncRemoteFitting.Models;

public static class DataTrackingEventType
{
    public static readonly string AsyncRemoteFitting = "AsyncRemoteFitting";
}
