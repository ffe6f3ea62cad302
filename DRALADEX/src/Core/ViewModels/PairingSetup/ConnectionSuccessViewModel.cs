using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup;

/// <summary>
/// View model of the ConnectionSuccess page.
/// </summary>
public class ConnectionSuccessViewModel : PropertyChangedHandlerBase
{
}
