/*
 * Shows the program list page, bound to a view model from the app's service provider. On
 * appearing, it clears every toolbar item when accessibility is enabled; otherwise it shows Save
 * when ToolbarHelper.IsToggled is true and Edit when it is false, and checks again whenever the
 * toggle changes.
 */
using Component.RemoteControl.Helpers;
using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

public partial class ProgramListingView : ContentPage
{
    private readonly IAccessibilityHelper _accessibilityHelper;

    public ProgramListingView(IAccessibilityHelper accessibilityHelper)
    {
        _accessibilityHelper = accessibilityHelper;
        // Setting BindingContext before InitializeComponent lets the XAML bindings resolve against
        // the view model as the page loads.
        BindingContext = Startup.ServiceProvider.GetService<ProgramListingViewModel>();
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        if (_accessibilityHelper.IsAccessibilityEnabled())
        {
            // In accessibility mode the refresh is skipped, so neither Save nor Edit is shown.
            ToolbarItems.Clear();
            return;
        }

        RefreshToolbarItems();
    }

    /// <summary>
    /// Refreshes display status of the toolbar items.
    /// </summary>
    private void RefreshToolbarItems()
    {
        SetToolbarItemVisibility(SaveToolbar, ToolbarHelper.IsToggled);
        SetToolbarItemVisibility(EditToolbar, !ToolbarHelper.IsToggled);
    }

    /// <summary>
    /// Callback for a toolbar switch is changed.
    /// </summary>
    /// <param name="sender">toolbar switch</param>
    /// <param name="e">toggled event args</param>
    private void ToolbarHelper_ToggleChanged(object sender, ToggledEventArgs e)
    {
        RefreshToolbarItems();
    }

    /// <summary>
    /// Update status of toolbars.
    /// </summary>
    private void SetToolbarItemVisibility(ToolbarItem toolbarItem, bool value)
    {
        // The Contains check stops the same item being added twice when the refresh runs more than
        // once.
        if (value && !ToolbarItems.Contains(toolbarItem))
        {
            ToolbarItems.Add(toolbarItem);
        }
        else if (!value)
        {
            ToolbarItems.Remove(toolbarItem);
        }
    }

    private void ProgramSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing the selection after each change means no row stays selected, so the same row
        // can be picked again.
        ProgramListView.SelectedItem = null;
    }
}
