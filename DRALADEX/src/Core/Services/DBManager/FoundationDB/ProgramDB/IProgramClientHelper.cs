namespace DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;

/// <summary>
/// ProgramClientHelper of the app.
/// </summary>
public interface IProgramClientHelper
{
}
