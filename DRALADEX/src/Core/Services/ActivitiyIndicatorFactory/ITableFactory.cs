namespace DRALADEX.Core.Services.ActivitiyIndicatorFactory;

/// <summary>
/// TableFactory of the app.
/// </summary>
public interface ITableFactory
{
}
