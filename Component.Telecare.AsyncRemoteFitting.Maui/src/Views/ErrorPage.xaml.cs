using Component.Telecare.AsyncRemoteFitting.ViewModels;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Views;

/// <summary>
/// Displays an error page with a message. The message is bound to the error.
/// </summary>
public partial class ErrorPage : ContentPage
{
    /// <summary>
    /// Instantiates a viewmodel to a page.
    /// </summary>
    /// <param name="errorViewModel">Viewmodel of an error.</param>
    public ErrorPage(ErrorViewModel errorViewModel)
    {
        // Builds the controls from XAML; must precede setting BindingContext so bindings attach to
        // existing elements.
        InitializeComponent();
        // Supplies LocalizedMessageKey, ConfirmButtonText and ConfirmCommand to the XAML bindings.
        BindingContext = errorViewModel;
    }
}
