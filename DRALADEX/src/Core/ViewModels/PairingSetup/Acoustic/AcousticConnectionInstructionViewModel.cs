using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.Acoustic;

/// <summary>
/// View model of the AcousticConnectionInstruction page.
/// </summary>
public class AcousticConnectionInstructionViewModel : PropertyChangedHandlerBase
{
}
