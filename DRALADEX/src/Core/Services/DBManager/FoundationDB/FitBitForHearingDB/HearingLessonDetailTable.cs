namespace DRALADEX.Core.Services.DBManager.FoundationDB.FitBitForHearingDB;

/// <summary>
/// HearingLessonDetailTable of the app.
/// </summary>
public class HearingLessonDetailTable
{
}
