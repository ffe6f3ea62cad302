using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.Acoustic;

/// <summary>
/// View model of the HiCategorySelection page.
/// </summary>
public class HiCategorySelectionViewModel : PropertyChangedHandlerBase
{
}
