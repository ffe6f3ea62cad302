using Component.Telecare.Connection.ViewModels;
using System.ComponentModel;

namespace Component.Telecare.Connection.MAUI.Views;

/// <summary>
/// A page that presents the user with information regarding the
/// setup of a telecare connection.
/// </summary>
public partial class TelecareSetupPage : ContentPage
{
	/// <summary>
	/// Initializes the widget layout and assigns widget properties.
	/// </summary>
	/// <param name="telecareSetupViewModel">A view model that represents the underlying
	/// data object for the <see cref="TelecareSetupPage"/>.Presents the user and provides methods
	/// to call upon in order to allow user interaction.
    /// </param>
	public TelecareSetupPage(TelecareSetupViewModel telecareSetupViewModel)
	{
		// Builds the controls from the XAML before any binding is set, so the compiled bindings
		// typed to TelecareSetupViewModel attach to existing controls.
		InitializeComponent();

        // Without this context the feature description and both button commands stay unbound and
        // do nothing.
        BindingContext = telecareSetupViewModel;
        
    }
}
