using Component.Consent.Maui.Views.Components;

namespace Component.Consent.Maui.Views;

using Component.Consent.ViewModels;
using Microsoft.Maui.Controls;
using System.Diagnostics.CodeAnalysis;

/// <summary>
///     Represents the switch component page.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class ConsentSwitchPage : ContentPage
{
    /// <summary>
    ///     Initializes a new instance of <see cref="ConsentSwitchPage" />.
    /// </summary>
    /// <param name="viewModel">The page view model.</param>
    public ConsentSwitchPage(ConsentSwitchViewModel viewModel)
    {
        // Set before InitializeComponent so the compiled x:DataType bindings resolve against the
        // view model on first load rather than re-evaluating later.
        this.BindingContext = viewModel;
        this.InitializeComponent();
    }

    /// <inheritdoc />
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Clears the language row's tap handlers when the page leaves, so they stop firing.
        this.LanguageContentView.LanguageViewStack.GestureRecognizers.Clear();
    }
}
