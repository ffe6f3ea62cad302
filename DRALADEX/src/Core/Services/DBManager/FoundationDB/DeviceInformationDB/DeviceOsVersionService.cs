namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// DeviceOsVersionService of the app.
/// </summary>
public class DeviceOsVersionService : IDeviceOsVersionService
{
}
