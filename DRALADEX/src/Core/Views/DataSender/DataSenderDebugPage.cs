using DRALADEX.Core.ViewModels.DataSender;

namespace DRALADEX.Core.Views.DataSender;

/// <summary>
/// The DataSenderDebugPage page, bound to its view model.
/// </summary>
public class DataSenderDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public DataSenderDebugPage(DataSenderDebugPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
