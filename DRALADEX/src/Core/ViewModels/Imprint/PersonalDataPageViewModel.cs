using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Imprint;

/// <summary>
/// View model of the PersonalDataPage page.
/// </summary>
public class PersonalDataPageViewModel : PropertyChangedHandlerBase
{
}
