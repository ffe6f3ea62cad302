namespace DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;

/// <summary>
/// ProgramNameToProgramNameLabelMapper of the app.
/// </summary>
public interface IProgramNameToProgramNameLabelMapper
{
}
