namespace DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;

/// <summary>
/// ProgramRepository of the app.
/// </summary>
public class ProgramRepository : IProgramRepository
{
}
