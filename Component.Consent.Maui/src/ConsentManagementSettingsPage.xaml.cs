#nullable disable
#pragma warning restore IDE0073 // The file header do not match the required text
namespace Component.Consent.Maui.Views;

using Component.Consent.ViewModels.PrivacyManagement;
using Component.Consent.Maui.Views.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConsentManagementSettingsPage
{
    /// <summary>
    /// Constructor of ConsentManagementSettingsPage class to initialize the object of ConsentManagementSettingsPage.
    /// </summary>
    /// <param name="viewModel">An instance of the class <see cref="ConsentManagementSettingsPageViewModel" />.</param>
    public ConsentManagementSettingsPage(ConsentManagementSettingsPageViewModel viewModel)
    {
        // The view model is assigned before InitializeComponent so the compiled bindings in the
        // XAML, such as the page title and list items, resolve against it on first load.
        this.BindingContext = viewModel;
        this.InitializeComponent();
    }
}
