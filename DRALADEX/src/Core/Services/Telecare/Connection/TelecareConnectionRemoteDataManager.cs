using DRALADEX.Core.Services.Telecare.Connection.Interfaces;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// TelecareConnectionRemoteDataManager of the app.
/// </summary>
public class TelecareConnectionRemoteDataManager : ITelecareConnectionRemoteDataManager
{
}
