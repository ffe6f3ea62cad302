using DRALADEX.Core.ViewModels.PairingSetup;

namespace DRALADEX.Core.Views.PairingSetup;

/// <summary>
/// The SetupSelectionPage page, bound to its view model.
/// </summary>
public class SetupSelectionPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public SetupSelectionPage(SetupSelectionViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
