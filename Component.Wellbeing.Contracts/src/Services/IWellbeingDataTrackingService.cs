using System.Collections.Generic;
using System.Threading.Tasks;

namespace Component.Wellbeing.Contracts.Services;

/// <summary>
/// Sends wellbeing usage events to telemetry.
/// </summary>
public interface IWellbeingDataTrackingService
{
    Task TrackEvent(string eventType, IDictionary<string, object> parameters);
}
