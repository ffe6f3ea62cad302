namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// DeviceInfoTable of the app.
/// </summary>
public class DeviceInfoTable
{
}
