using DRALADEX.Core.ViewModels.AudioStreamUsage;

namespace DRALADEX.Core.Views.AudioStreamUsage;

/// <summary>
/// The AudioStreamUsage page, bound to its view model.
/// </summary>
public class AudioStreamUsage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public AudioStreamUsage(AudioStreamUsageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
