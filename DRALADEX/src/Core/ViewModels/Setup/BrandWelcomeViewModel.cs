using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Setup;

/// <summary>
/// View model of the BrandWelcome page.
/// </summary>
public class BrandWelcomeViewModel : PropertyChangedHandlerBase
{
}
