using DRALADEX.Core.ViewModels.PairingSetup.Acoustic;

namespace DRALADEX.Core.Views.PairingSetup.Acoustic;

/// <summary>
/// The AcousticConnectionConfirmationPage page, bound to its view model.
/// </summary>
public class AcousticConnectionConfirmationPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public AcousticConnectionConfirmationPage(AcousticConnectionConfirmationViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
