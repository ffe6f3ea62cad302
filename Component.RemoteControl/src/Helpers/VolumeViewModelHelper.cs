/*
 * Sends feature-tracking events for volume changes. The receiver side selects the event name, and
 * the volume is sent as an invariant-culture string.
 */
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;
using Component.RemoteControl.Contracts.Internals;
using System.Globalization;
using ReceiverSide = RENBEVIA.Foundation.Shared.Abstractions.Models.ReceiverSide;

namespace Component.RemoteControl.Helpers;

internal class VolumeViewModelHelper : IVolumeViewModelHelper
{
    private readonly IFeatureTrackingService _featureTrackingService;

    public VolumeViewModelHelper(IFeatureTrackingService featureTrackingService)
    {
        _featureTrackingService = featureTrackingService;
    }

    /// <summary>
    /// Builds one tracking event of the given type, holding a single name and value pair, and sends
    /// it in the default tracking context.
    /// </summary>
    public Task TrackingEventData(string eventType, string eventName, string value)
    {
        var dataTrackingEvent = new DataTrackingEvent(eventType);
        dataTrackingEvent.Add(eventName, value);
        return _featureTrackingService.TrackEvent(DataTrackingContext.Default, dataTrackingEvent);
    }

    /// <summary>
    /// Maps the side to an event name: FittedReceiver gives VolumeChangeValue, Left gives
    /// VolumeChangeValueLeft, and Right gives VolumeChangeValueRight. All three use type RCChange.
    /// Any other side is not tracked and returns a completed task. For example, volume 7 on Left
    /// sends VolumeChangeValueLeft with value "7".
    /// </summary>
    public Task TrackVolumeChanged(int volume, ReceiverSide receiverSide)
    {
        if (ReceiverSide.FittedReceiver == receiverSide)
        {
            return TrackingEventData("RCChange", "VolumeChangeValue", volume.ToString(CultureInfo.InvariantCulture));
        }
        if (receiverSide == ReceiverSide.Left)
        {
            return TrackingEventData("RCChange", "VolumeChangeValueLeft", volume.ToString(CultureInfo.InvariantCulture));
        }
        if (ReceiverSide.Right == receiverSide)
        {
            return TrackingEventData("RCChange", "VolumeChangeValueRight", volume.ToString(CultureInfo.InvariantCulture));
        }

        return Task.CompletedTask;
    }
}
