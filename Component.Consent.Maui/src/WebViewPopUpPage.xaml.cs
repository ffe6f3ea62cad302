using System.Diagnostics.CodeAnalysis;
using Mopups.Pages;

namespace Component.Consent.Maui.Views;

///<inheritdoc cref="Mopups.Pages.PopupPage" />
[ExcludeFromCodeCoverage]
public partial class WebViewPopUpPage : PopupPage
{
    /// <summary>
    /// Inicializa uma nova instância da classe <see cref="WebViewPopUpPage"/>.
    /// </summary>
    /// <param name="webViewPopUpPageViewModel">O <see cref="ViewModels.WebViewPopUpPageViewModel"/> associado.</param>
    ///
    public WebViewPopUpPage(ViewModels.WebViewPopUpPageViewModel webViewPopUpPageViewModel)
	{
        // The view model is assigned before InitializeComponent, so the Url and CancelCommand
        // bindings created while loading the XAML resolve against it straight away.
        BindingContext = webViewPopUpPageViewModel;
        // Back presses return true and are swallowed, so the close icon is the only way out.
        InitializeComponent();
    }

    /// <inheritdoc />
    protected override bool OnBackButtonPressed() => true;
}
