namespace DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;

/// <summary>
/// ProgramTable of the app.
/// </summary>
public class ProgramTable
{
}
