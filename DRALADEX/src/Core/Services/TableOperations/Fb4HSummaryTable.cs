namespace DRALADEX.Core.Services.TableOperations;

/// <summary>
/// Fb4HSummaryTable of the app.
/// </summary>
public class Fb4HSummaryTable
{
}
