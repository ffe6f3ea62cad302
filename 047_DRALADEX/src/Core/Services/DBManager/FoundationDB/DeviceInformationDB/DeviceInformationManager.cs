namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// DeviceInformationManager of the app.
/// </summary>
public class DeviceInformationManager
{
}
