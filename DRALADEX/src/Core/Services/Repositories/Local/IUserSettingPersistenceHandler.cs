namespace DRALADEX.Core.Services.Repositories.Local;

/// <summary>
/// UserSettingPersistenceHandler of the app.
/// </summary>
public interface IUserSettingPersistenceHandler
{
}
