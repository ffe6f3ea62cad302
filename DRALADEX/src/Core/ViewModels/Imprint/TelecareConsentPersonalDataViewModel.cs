using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Imprint;

/// <summary>
/// View model of the TelecareConsentPersonalData page.
/// </summary>
public class TelecareConsentPersonalDataViewModel : PropertyChangedHandlerBase
{
}
