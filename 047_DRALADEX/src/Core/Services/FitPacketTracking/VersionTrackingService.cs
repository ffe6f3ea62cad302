using Component.Contracts;

namespace DRALADEX.Core.Services.FitPacketTracking;

/// <summary>
/// VersionTrackingService of the app.
/// </summary>
public class VersionTrackingService
{
}
