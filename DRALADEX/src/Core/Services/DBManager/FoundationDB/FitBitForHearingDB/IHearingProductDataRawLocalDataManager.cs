namespace DRALADEX.Core.Services.DBManager.FoundationDB.FitBitForHearingDB;

/// <summary>
/// HearingProductDataRawLocalDataManager of the app.
/// </summary>
public interface IHearingProductDataRawLocalDataManager
{
}
