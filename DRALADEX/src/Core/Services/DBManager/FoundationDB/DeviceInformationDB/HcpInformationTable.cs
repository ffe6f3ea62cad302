namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// HcpInformationTable of the app.
/// </summary>
public class HcpInformationTable
{
}
