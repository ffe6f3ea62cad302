using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Widgets;

/// <summary>
/// View model of the ConnectionStatus page.
/// </summary>
public class ConnectionStatusViewModel : PropertyChangedHandlerBase
{
}
