using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Imprint;

/// <summary>
/// View model of the ImprintPage page.
/// </summary>
public class ImprintPageViewModel : PropertyChangedHandlerBase
{
}
