using DRALADEX.Core.ViewModels.Utilities;

namespace DRALADEX.Core.Views.Utilities;

/// <summary>
/// The ForegroundServiceControlPage page, bound to its view model.
/// </summary>
public class ForegroundServiceControlPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ForegroundServiceControlPage(ForegroundServiceControlViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
