using DRALADEX.Core.ViewModels.PairingSetup.Acoustic;

namespace DRALADEX.Core.Views.PairingSetup.Acoustic;

/// <summary>
/// The HICategorySelectionPage page, bound to its view model.
/// </summary>
public class HICategorySelectionPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public HICategorySelectionPage(HiCategorySelectionViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
