namespace DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;

/// <summary>
/// ProgramFacade of the app.
/// </summary>
public interface IProgramFacade
{
}
