using Component.Telecare.Connection.ViewModels;

namespace Component.Telecare.Connection.MAUI.Views;

///<summary>
/// Represents the view and UI of the <see cref="EnvironmentSelectionViewModel"/>.
///</summary>
public partial class EnvironmentSelectionView : ContentView
{
    /// <summary>
    /// Creates a new instance of <see cref="EnvironmentSelectionView" />
    /// </summary>
    /// <param name="viewModel">The view model doing the work.</param>
    public EnvironmentSelectionView(EnvironmentSelectionViewModel viewModel)
    {
        // Builds the XAML tree first; until then there are no bound elements.
        InitializeComponent();
        // Set after InitializeComponent so the compiled bindings (Environments,
        // SelectedEnvironment, CloseDialogCommand) attach to elements that already exist.
        BindingContext = viewModel;
    }
}
