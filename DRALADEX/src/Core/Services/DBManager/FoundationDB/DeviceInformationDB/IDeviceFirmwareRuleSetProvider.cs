namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// DeviceFirmwareRuleSetProvider of the app.
/// </summary>
public interface IDeviceFirmwareRuleSetProvider
{
}
