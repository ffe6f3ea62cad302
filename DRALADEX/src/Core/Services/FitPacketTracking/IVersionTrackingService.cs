namespace DRALADEX.Core.Services.FitPacketTracking;

/// <summary>
/// VersionTrackingService of the app.
/// </summary>
public interface IVersionTrackingService
{
}
