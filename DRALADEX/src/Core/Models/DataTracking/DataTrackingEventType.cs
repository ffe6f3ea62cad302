namespace DRALADEX.Core.Models.DataTracking;

/// <summary>
/// Names of the tracked events.
/// </summary>
public static class DataTrackingEventType
{
    public static readonly string AppStart = "AppStart";
}
