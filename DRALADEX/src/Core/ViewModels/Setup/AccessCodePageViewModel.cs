using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Setup;

/// <summary>
/// View model of the AccessCodePage page.
/// </summary>
public class AccessCodePageViewModel : PropertyChangedHandlerBase
{
}
