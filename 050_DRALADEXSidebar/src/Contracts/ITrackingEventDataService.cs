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
    /// <param name="dataTrackingContext">The data tracking context.</param>
    /// <param name="eventType">The event type.</param>
    /// <param name="eventName">The event name.</param>
    /// <param name="value">The event value.</param>
    void TrackingEventData(DataTrackingContext dataTrackingContext, string eventType, string eventName, string value);
}
