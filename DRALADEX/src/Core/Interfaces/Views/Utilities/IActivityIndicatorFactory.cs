namespace DRALADEX.Core.Interfaces.Views.Utilities;

/// <summary>
/// ActivityIndicatorFactory of the app.
/// </summary>
public interface IActivityIndicatorFactory
{
}
