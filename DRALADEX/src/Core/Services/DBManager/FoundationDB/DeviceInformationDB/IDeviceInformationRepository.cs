namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// DeviceInformationRepository of the app.
/// </summary>
public interface IDeviceInformationRepository
{
}
