namespace DRALADEX.Core.Services.TableOperations;

/// <summary>
/// DailySatisfactionTable of the app.
/// </summary>
public class DailySatisfactionTable
{
}
