namespace DRALADEX.Core.Services.FitPacketTracking;

/// <summary>
/// TrackingService of the app.
/// </summary>
public class TrackingService : ITrackingService
{
}
