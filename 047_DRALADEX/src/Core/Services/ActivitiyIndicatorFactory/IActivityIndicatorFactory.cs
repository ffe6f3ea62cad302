namespace DRALADEX.Core.Services.ActivitiyIndicatorFactory;

/// <summary>
/// ActivityIndicatorFactory of the app.
/// </summary>
public interface IActivityIndicatorFactory
{
}
