using DRALADEX.Core.ViewModels.PairingSetup.Acoustic;

namespace DRALADEX.Core.Views.PairingSetup.Acoustic;

/// <summary>
/// The AcousticConnectionInstructionPage page, bound to its view model.
/// </summary>
public class AcousticConnectionInstructionPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public AcousticConnectionInstructionPage(AcousticConnectionInstructionViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
