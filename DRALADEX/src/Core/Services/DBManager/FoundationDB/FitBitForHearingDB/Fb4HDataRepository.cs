namespace DRALADEX.Core.Services.DBManager.FoundationDB.FitBitForHearingDB;

/// <summary>
/// Fb4HDataRepository of the app.
/// </summary>
public class Fb4HDataRepository : IFb4HDataRepository
{
}
