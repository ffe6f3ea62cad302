namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// TokenInformationService of the app.
/// </summary>
public class TokenInformationService : ITokenInformationService
{
}
