using DRALADEX.Core.ViewModels.Setup;

namespace DRALADEX.Core.Views.Setup;

/// <summary>
/// The AccessCodePage page, bound to its view model.
/// </summary>
public class AccessCodePage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public AccessCodePage(AccessCodePageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
