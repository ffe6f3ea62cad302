using DRALADEX.Core.ViewModels.Setup;

namespace DRALADEX.Core.Views.Setup;

/// <summary>
/// The BrandWelcomePage page, bound to its view model.
/// </summary>
public class BrandWelcomePage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public BrandWelcomePage(BrandWelcomeViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
