namespace DRALADEX.Core.Services.DBManager.FoundationDB.FitBitForHearingDB;

/// <summary>
/// Fb4HDataManager of the app.
/// </summary>
public interface IFb4HDataManager
{
}
