using DRALADEX.Core.ViewModels.Permission;

namespace DRALADEX.Core.Views.Permission;

/// <summary>
/// The PermissionPage page, bound to its view model.
/// </summary>
public class PermissionPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public PermissionPage(PermissionViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
