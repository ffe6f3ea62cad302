using DRALADEX.Core.ViewModels.Logs;

namespace DRALADEX.Core.Views.Logs;

/// <summary>
/// The LogSwitchPage page, bound to its view model.
/// </summary>
public class LogSwitchPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public LogSwitchPage(LogSwitchPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
