using DRALADEX.Core.ViewModels.RateTheApp;

namespace DRALADEX.Core.Views.RateTheApp;

/// <summary>
/// The UserRatingRequestDebugPage page, bound to its view model: one button that requests the user rating.
/// </summary>
public class UserRatingRequestDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public UserRatingRequestDebugPage(UserRatingRequestDebugViewModel viewModel)
    {
        BindingContext = viewModel;
        var button = new Button { Text = "Request User Rating" };
        button.SetBinding(Button.CommandProperty, nameof(UserRatingRequestDebugViewModel.RequestUserRatingCommand));
        Content = button;
    }
}
