using DRALADEX.Core.ViewModels.Setup;

namespace DRALADEX.Core.Views.Setup;

/// <summary>
/// The ManualBrandSelectionPage page, bound to its view model.
/// </summary>
public class ManualBrandSelectionPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ManualBrandSelectionPage(ManualBrandSelectionViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
