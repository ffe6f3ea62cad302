namespace DRALADEX.Core.Services.DBManager.FoundationDB.FitBitForHearingDB;

/// <summary>
/// HearingProductRawTable of the app.
/// </summary>
public class HearingProductRawTable
{
}
