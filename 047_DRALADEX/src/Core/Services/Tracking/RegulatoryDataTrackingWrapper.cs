using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.Services.Tracking;

/// <summary>
/// RegulatoryDataTrackingWrapper of the app.
/// </summary>
public class RegulatoryDataTrackingWrapper
{
}
