using DRALADEX.Core.ViewModels.AudioStreamUsage;

namespace DRALADEX.Core.Views.AudioStreamUsage;

/// <summary>
/// The ActivateStreamingInformationPage page, bound to its view model.
/// </summary>
public class ActivateStreamingInformationPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ActivateStreamingInformationPage(ActivateStreamingInformationViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
