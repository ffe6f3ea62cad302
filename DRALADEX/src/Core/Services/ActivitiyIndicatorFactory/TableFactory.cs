namespace DRALADEX.Core.Services.ActivitiyIndicatorFactory;

/// <summary>
/// TableFactory of the app.
/// </summary>
public class TableFactory : ITableFactory
{
}
