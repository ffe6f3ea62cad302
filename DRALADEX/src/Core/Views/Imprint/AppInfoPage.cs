using DRALADEX.Core.ViewModels.Imprint;

namespace DRALADEX.Core.Views.Imprint;

/// <summary>
/// The AppInfoPage page, bound to its view model.
/// </summary>
public class AppInfoPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public AppInfoPage(AppInfoPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
