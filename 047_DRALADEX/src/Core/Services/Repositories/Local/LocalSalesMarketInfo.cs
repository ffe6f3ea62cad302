namespace DRALADEX.Core.Services.Repositories.Local;

/// <summary>
/// LocalSalesMarketInfo of the app.
/// </summary>
public class LocalSalesMarketInfo
{
}
