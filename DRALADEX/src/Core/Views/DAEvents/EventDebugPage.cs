using DRALADEX.Core.ViewModels.DAEvents;

namespace DRALADEX.Core.Views.DAEvents;

/// <summary>
/// The EventDebugPage page, bound to its view model.
/// </summary>
public class EventDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public EventDebugPage(DebugEventsViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
