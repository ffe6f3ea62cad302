namespace DRALADEX.Core.Models.DataTracking;

/// <summary>
/// Names of the values sent with tracked events.
/// </summary>
public static class DataTrackingName
{
    public static readonly string AppLanguage = "AppLanguage";
    public static readonly string OsVersion = "OsVersion";
}
