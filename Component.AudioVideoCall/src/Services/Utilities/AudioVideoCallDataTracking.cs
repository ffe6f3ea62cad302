/*
 * Names used in call analytics records; nameof makes each string equal to its member name, so
 * renaming a member changes what is recorded.
 */
namespace Component.AudioVideoCall.Services.Utilities;

public static class DataTrackingEvents
{
    /// <summary>
    /// The one event name under which the tracking service builds every call record.
    /// </summary>
    public static readonly string Call = nameof(Call);
}

public static class DataTrackingFieldNames
{
    public static readonly string AudioMuted = nameof(AudioMuted);
    public static readonly string VideoOff = nameof(VideoOff);
    public static readonly string CallEnded = nameof(CallEnded);
    public static readonly string EndCallOrigin = nameof(EndCallOrigin);
    public static readonly string CallFailed = nameof(CallFailed);
    public static readonly string CallPermissionsGranted = nameof(CallPermissionsGranted);
    public static readonly string DeclinedPermission = nameof(DeclinedPermission);
    public static readonly string CallType = nameof(CallType);
    public static readonly string UserActionType = nameof(UserActionType);
    public static readonly string StartCallOrigin = nameof(StartCallOrigin);
    public static readonly string VideoCallStrategy = nameof(VideoCallStrategy);
    /// <summary>
    /// A literal rather than nameof, so this value does not follow the member name.
    /// </summary>
    public static readonly string FeatureTrackingTelecareKey = "Telecare";
}
