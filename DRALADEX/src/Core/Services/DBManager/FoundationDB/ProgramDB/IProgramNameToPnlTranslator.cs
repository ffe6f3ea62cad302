namespace DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;

/// <summary>
/// ProgramNameToPnlTranslator of the app.
/// </summary>
public interface IProgramNameToPnlTranslator
{
}
