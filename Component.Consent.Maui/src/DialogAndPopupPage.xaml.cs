/*
 * Defines a compiled-XAML Mopups popup page that ignores the back button.
 */
using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;

namespace Component.Consent.Maui.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DialogAndPopupPage : PopupPage
{
    public DialogAndPopupPage()
    {
        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press as handled, so default back navigation is skipped.
        return true;
    }
}
