using DRALADEX.Core.ViewModels.MetaInformation;

namespace DRALADEX.Core.Views.MetaInformation;

/// <summary>
/// The LoadedAssembliesPage page, bound to its view model.
/// </summary>
public class LoadedAssembliesPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public LoadedAssembliesPage(LoadedAssembliesViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
