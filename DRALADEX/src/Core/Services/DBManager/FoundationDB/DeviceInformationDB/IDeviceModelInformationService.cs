namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// DeviceModelInformationService of the app.
/// </summary>
public interface IDeviceModelInformationService
{
}
