using DRALADEX.Core.ViewModels.Utilities;

namespace DRALADEX.Core.Views.Utilities;

/// <summary>
/// The DataCollectionDebugPage page, bound to its view model.
/// </summary>
public class DataCollectionDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public DataCollectionDebugPage(DataCollectionDebugPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
