namespace DRALADEX.Core.ViewModels.PairingSetup.Telecare;

/// <summary>
/// LocalSalesMarketInfo of the app.
/// </summary>
public class LocalSalesMarketInfo
{
}
