namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// TokenInformationService of the app.
/// </summary>
public interface ITokenInformationService
{
}
