namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// ChatInformationTable of the app.
/// </summary>
public class ChatInformationTable
{
}
