using DRALADEX.Core.ViewModels.DirectRemoteFitting;

namespace DRALADEX.Core.Views.DirectRemoteFitting;

/// <summary>
/// The DirectRemoteFittingPage page, bound to its view model.
/// </summary>
public class DirectRemoteFittingPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public DirectRemoteFittingPage(DirectRemoteFittingViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
