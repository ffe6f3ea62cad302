using DRALADEX.Core.ReadOutDataLogging.ViewModels;

namespace DRALADEX.Core.Views.ReadOutDataLogging;

/// <summary>
/// The DataLoggingReadoutDebugPage page, bound to its view model.
/// </summary>
public class DataLoggingReadoutDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public DataLoggingReadoutDebugPage(DataLoggingReadoutDebugViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
