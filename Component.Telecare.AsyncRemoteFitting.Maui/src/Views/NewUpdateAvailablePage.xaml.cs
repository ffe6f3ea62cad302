using Component.Telecare.AsyncRemoteFitting.ViewModels;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Views;

public partial class NewUpdateAvailablePage : Microsoft.Maui.Controls.ContentPage
{
    public NewUpdateAvailablePage(NewUpdateAvailableViewModel newUpdateAvailableViewModel)
    {
        // Set before InitializeComponent so the XAML bindings resolve against this view model on
        // first load.
        BindingContext = newUpdateAvailableViewModel;
        InitializeComponent();
    }

    /// <summary>
    /// Returning true consumes the back press, so a page opened from a push notification stays open
    /// and the dismiss dialog asks the user instead; otherwise default back navigation runs.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // Prevent user to navigate back/skip this popup when this popup is navigated from the push notification
        if (BindingContext is NewUpdateAvailableViewModel viewModel && viewModel.IsNavigatedByNotification)
        {
            viewModel.ShowDismissDialogCommand.Execute(null);
            return true;
        }

        return false;
    }
}
