using DRALADEX.Core.ViewModels.Utilities;

namespace DRALADEX.Core.Views.Utilities;

/// <summary>
/// The LogGeneratorDebugPage page, bound to its view model.
/// </summary>
public class LogGeneratorDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public LogGeneratorDebugPage(LogGeneratorDebugViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
