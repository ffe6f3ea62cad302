using DRALADEX.Core.ViewModels.Utilities;

namespace DRALADEX.Core.Views.Utilities;

/// <summary>
/// The EnvironmentSwitchDebugPage page, bound to its view model.
/// </summary>
public class EnvironmentSwitchDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public EnvironmentSwitchDebugPage(EnvironmentSwitchDebugViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
