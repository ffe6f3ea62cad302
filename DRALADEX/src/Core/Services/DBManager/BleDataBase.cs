namespace DRALADEX.Core.Services.DBManager;

/// <summary>
/// BleDataBase of the app.
/// </summary>
public class BleDataBase
{
}
