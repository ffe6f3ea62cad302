/*
 * String names for tracked values, suitable as the name argument of
 * TrackingEventDataService.TrackingEventData, where each becomes the key of the single entry in a
 * DataTrackingEvent.
 */
namespace DRALADEX.Sidebar.Models.DataTracking;

public static class DataTrackingName
{
    public static readonly string HandsFreeStateChange = "HandsFreeStateChange";
    public static readonly string TvStreamersBondedCount = "TvStreamersBondedCount";
    public static readonly string TvStreamerUnpairSuccess = "TvStreamerUnpairSuccess";
    public static readonly string MechanicalControlStatus = "MechanicalControlStatus";
    public static readonly string TapControlStatus = "TapControlStatus";
    public static readonly string SoundFeedbackStatus = "SoundFeedbackStatus";
}
