using DRALADEX.Core.Interfaces.Views.Utilities;

namespace DRALADEX.Core.Services.ActivitiyIndicatorFactory;

/// <summary>
/// ActivityIndicatorFactory of the app.
/// </summary>
public class ActivityIndicatorFactory : IActivityIndicatorFactory
{
}
