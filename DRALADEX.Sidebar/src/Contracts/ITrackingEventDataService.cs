using Component.Consent.Abstraction.Enum;

namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Interface for registering tracking event data.
/// </summary>
public interface ITrackingEventDataService
{
    /// <summary>
    /// Registers tracking event data.
    /// </summary>
    /// <param name="context">The data tracking context.</param>
    /// <param name="dataTrackingEventType">The event type.</param>
    /// <param name="dataTrackingName">The event name.</param>
    /// <param name="dataTrackingValue">The event value.</param>
    void TrackingEventData(DataTrackingContext context, string dataTrackingEventType, string dataTrackingName, string dataTrackingValue);
}
