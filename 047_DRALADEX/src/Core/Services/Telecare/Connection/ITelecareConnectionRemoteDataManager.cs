namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// TelecareConnectionRemoteDataManager of the app.
/// </summary>
public interface ITelecareConnectionRemoteDataManager
{
}
