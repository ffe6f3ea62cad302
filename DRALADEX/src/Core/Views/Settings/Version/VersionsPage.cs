using DRALADEX.Core.ViewModels.Settings.Version;

namespace DRALADEX.Core.Views.Settings.Version;

/// <summary>
/// The VersionsPage page, bound to its view model.
/// </summary>
public class VersionsPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public VersionsPage(VersionsPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
