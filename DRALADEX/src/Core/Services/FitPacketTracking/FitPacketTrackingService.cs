namespace DRALADEX.Core.Services.FitPacketTracking;

/// <summary>
/// FitPacketTrackingService of the app.
/// </summary>
public class FitPacketTrackingService
{
}
