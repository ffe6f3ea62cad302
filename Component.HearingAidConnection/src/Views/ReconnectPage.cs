using Component.HearingAidConnection.ViewModels;

namespace Component.HearingAidConnection.Views;

/// <summary>
/// Reconnects the stored hearing aids and shows how it goes; the user may forget them.
/// </summary>
public class ReconnectPage : ContentPage
{
    public ReconnectPage(ReconnectPageViewModel viewModel)
    {
        BindingContext = viewModel;
        var status = new Label();
        status.SetBinding(Label.TextProperty, nameof(ReconnectPageViewModel.StatusText));
        var forget = new Button { Text = "Forget hearing aids" };
        forget.SetBinding(Button.CommandProperty, nameof(ReconnectPageViewModel.DeleteHisCommand));
        Content = new VerticalStackLayout { Children = { status, forget } };
    }
}
