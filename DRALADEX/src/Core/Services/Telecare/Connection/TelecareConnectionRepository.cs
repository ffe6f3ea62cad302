using DRALADEX.Core.Services.Telecare.Connection.Interfaces;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// TelecareConnectionRepository of the app.
/// </summary>
public class TelecareConnectionRepository : ITelecareConnectionRepository
{
}
