using Component.Telecare.Connection.Contracts;

namespace DRALADEX.Core.Services.Repositories.Local;

/// <summary>
/// UserCredentialLocalDataManager of the app.
/// </summary>
public class UserCredentialLocalDataManager
{
}
