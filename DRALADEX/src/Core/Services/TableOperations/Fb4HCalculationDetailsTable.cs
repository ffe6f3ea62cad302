namespace DRALADEX.Core.Services.TableOperations;

/// <summary>
/// Fb4HCalculationDetailsTable of the app.
/// </summary>
public class Fb4HCalculationDetailsTable
{
}
