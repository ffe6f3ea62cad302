using DRALADEX.Core.ViewModels.Imprint;

namespace DRALADEX.Core.Views.Imprint;

/// <summary>
/// The ImprintPage page, bound to its view model.
/// </summary>
public class ImprintPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ImprintPage(ImprintPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
