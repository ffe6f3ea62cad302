namespace DRALADEX.Core.Services.Telecare.Connection.Interfaces;

/// <summary>
/// TelecareConnectionRemoteDataManager of the app.
/// </summary>
public interface ITelecareConnectionRemoteDataManager
{
}
