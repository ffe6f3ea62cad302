/*
 * String event type names for data tracking, for use as the eventType that
 * TrackingEventDataService forwards.
 */
namespace DRALADEX.Sidebar.Models.DataTracking;

public static class DataTrackingEventType
{
    public static readonly string SettingChanged = "SettingChanged";
    public static readonly string TvStreamer = "TvStreamer";
}
