using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.Acoustic;

/// <summary>
/// View model of the AcousticConnectionConfirmation page.
/// </summary>
public class AcousticConnectionConfirmationViewModel : PropertyChangedHandlerBase
{
}
