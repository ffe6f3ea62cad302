namespace DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;

/// <summary>
/// ProgramNameToPnlTranslator of the app.
/// </summary>
public class ProgramNameToPnlTranslator : IProgramNameToPnlTranslator
{
}
