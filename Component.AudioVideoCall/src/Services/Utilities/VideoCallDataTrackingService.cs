/*
 * Builds call analytics records and sends each one to the feature tracking service. Every public
 * method creates one Call event, adds its own fields and appends the current video call strategy,
 * which is remembered from the latest TrackCallStrategy call. That stored strategy is the only
 * state shared between calls, so TrackCallStrategy should run first for the other records to carry
 * a meaningful strategy.
 */
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;
using Component.Permission.Abstractions.Enums;
using Microsoft.Extensions.Logging;

namespace Component.AudioVideoCall.Services.Utilities;

/// <summary>
/// Service for tracking data in video calls.
/// </summary>
public class VideoCallDataTrackingService : IVideoCallDataTrackingService
{
    private readonly IFeatureTrackingService _featureTrackingService;
    /// <summary>
    /// Set only by TrackCallStrategy and stamped onto every later record; before that call it holds
    /// the enum's default (zero) value.
    /// </summary>
    private VideoCallStrategies _videoCallStrategy;
    private readonly ILogger<VideoCallDataTrackingService> _logger;

    public VideoCallDataTrackingService(ILogger<VideoCallDataTrackingService> logger,
                                        IFeatureTrackingService featureTrackingService)
    {
        _logger = logger;
        _featureTrackingService = featureTrackingService;
    }

    public void TrackAudioState(bool isAudioMuted)
    {
        var dataTrackingEvent = new DataTrackingEvent(DataTrackingEvents.Call);
        dataTrackingEvent.Add(DataTrackingFieldNames.AudioMuted, isAudioMuted);
        // The strategy is added as its name string, while the other enum fields are passed as
        // values for DataTrackingEvent to handle.
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoCallStrategy, _videoCallStrategy.ToString());

        TrackEventData(dataTrackingEvent);
    }

    public void TrackCallEnded(EndCallOrigin endCallOrigin)
    {
        var dataTrackingEvent = new DataTrackingEvent(DataTrackingEvents.Call);
        dataTrackingEvent.Add(DataTrackingFieldNames.CallEnded, true);
        dataTrackingEvent.Add(DataTrackingFieldNames.EndCallOrigin, endCallOrigin);
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoCallStrategy, _videoCallStrategy.ToString());

        TrackEventData(dataTrackingEvent);
    }

    public void TrackCallFailed(string failureMessage)
    {
        var dataTrackingEvent = new DataTrackingEvent(DataTrackingEvents.Call);
        // The free-text message becomes the field value; the permission service sends fixed texts
        // such as Unknown call type and Call permission denied.
        dataTrackingEvent.Add(DataTrackingFieldNames.CallFailed, failureMessage);
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoCallStrategy, _videoCallStrategy.ToString());

        TrackEventData(dataTrackingEvent);
    }

    public void TrackCallPermission(PermissionStatus permissionStatus, string declinedPermission)
    {
        var dataTrackingEvent = new DataTrackingEvent(DataTrackingEvents.Call);
        // Despite the field name, whatever status is passed is stored here; the permission service
        // always passes Denied.
        dataTrackingEvent.Add(DataTrackingFieldNames.CallPermissionsGranted, permissionStatus);
        dataTrackingEvent.Add(DataTrackingFieldNames.DeclinedPermission, declinedPermission);
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoCallStrategy, _videoCallStrategy.ToString());

        TrackEventData(dataTrackingEvent);
    }

    public void TrackCallStrategy(VideoCallStrategies videoCallStrategies)
    {
        _logger.LogInformation("Setting Strategy in Data Tracking Service - {VideoCallStrategies}",
                               videoCallStrategies);
        // Stored before the event is built, so this record and all later ones carry the new
        // strategy.
        _videoCallStrategy = videoCallStrategies;
        var dataTrackingEvent = new DataTrackingEvent(DataTrackingEvents.Call);
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoCallStrategy, _videoCallStrategy.ToString());

        TrackEventData(dataTrackingEvent);
    }

    public void TrackIncomingCall(CallType callType, CallState callState, CallOrigin callOrigin)
    {
        var dataTrackingEvent = new DataTrackingEvent(DataTrackingEvents.Call);
        dataTrackingEvent.Add(DataTrackingFieldNames.CallType, callType);
        // The call state is recorded under the UserActionType field.
        dataTrackingEvent.Add(DataTrackingFieldNames.UserActionType, callState);
        dataTrackingEvent.Add(DataTrackingFieldNames.StartCallOrigin, callOrigin);
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoCallStrategy, _videoCallStrategy.ToString());

        TrackEventData(dataTrackingEvent);
    }

    public void TrackVideoState(bool isVideoOff)
    {
        var dataTrackingEvent = new DataTrackingEvent(DataTrackingEvents.Call);
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoOff, isVideoOff);
        dataTrackingEvent.Add(DataTrackingFieldNames.VideoCallStrategy, _videoCallStrategy.ToString());

        TrackEventData(dataTrackingEvent);
    }

    /// <summary>
    /// Single exit point, so every record is sent with the FULL tracking context.
    /// </summary>
    private void TrackEventData(DataTrackingEvent dataTrackingEvent)
        => _featureTrackingService.TrackEvent(DataTrackingContext.FULL, dataTrackingEvent);
}
