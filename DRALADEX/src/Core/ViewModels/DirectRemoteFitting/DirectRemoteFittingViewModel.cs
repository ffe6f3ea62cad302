using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.DirectRemoteFitting;

/// <summary>
/// View model of the DirectRemoteFitting page.
/// </summary>
public class DirectRemoteFittingViewModel : PropertyChangedHandlerBase
{
}
