using DRALADEX.Core.ViewModels.RateTheApp;

namespace DRALADEX.Core.Views.RateTheApp;

/// <summary>
/// The UserRatingRequestDebugPage page, bound to its view model.
/// </summary>
public class UserRatingRequestDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public UserRatingRequestDebugPage(UserRatingRequestDebugViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
